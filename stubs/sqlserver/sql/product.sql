-- SQL Server stand-in (not SQL Server): catalog product, customers' salesmen, products, lots and
-- sheets; the form of this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of
-- maindb.sql.
-- the salesman of a customer in a department
CREATE TABLE kh06 (dept_no char(4), cust_no varchar(15), emp_sales varchar(5), PRIMARY KEY (dept_no, cust_no));
INSERT INTO kh06 VALUES ('D200', 'C001', 'E0002'), ('D200', 'C002', 'E0003');

-- PROC JSEkh06 @dept_no, @cust_no, @emp_sales, @msg = NULL
INSERT INTO kh06 VALUES (@dept_no, @cust_no, @emp_sales) ON CONFLICT (dept_no, cust_no) DO UPDATE SET emp_sales = excluded.emp_sales;
SELECT 'Y' AS "@msg";

-- PROC JSQkh06emp @dept_no, @cust_no, @emp_sales = NULL
SELECT emp_sales AS "@emp_sales" FROM kh06 WHERE dept_no = @dept_no AND cust_no = @cust_no;

-- PROC JNQsalesfromcust @dept_no, @cust_no, @emp_sales = NULL
SELECT emp_sales AS "@emp_sales" FROM kh06 WHERE dept_no = @dept_no AND cust_no = @cust_no;

-- PROC JNQsalesfromcustomer @cust_no, @emp_no = NULL
SELECT emp_sales AS "@emp_no" FROM kh06 WHERE cust_no = @cust_no ORDER BY dept_no LIMIT 1;
