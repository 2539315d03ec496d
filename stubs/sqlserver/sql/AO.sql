-- SQL Server stand-in (not SQL Server): catalog AO, the customers of each department; the form of
-- this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of maindb.sql.
CREATE TABLE customer (dept_no char(4), cust_no varchar(15), cust_name nvarchar(40), users_id varchar(5), PRIMARY KEY (dept_no, cust_no));
INSERT INTO customer VALUES ('D200', 'C001', '华新纺织有限公司', 'E0002'), ('D200', 'C002', '大同贸易股份有限公司', 'E0003'),
	('D200', 'C003', 'Acme Textiles Ltd.', 'E0002'), ('D100', 'C001', '华新纺织有限公司', 'E0001');

-- PROC class_customer @dept_no, @cust_no = NULL, @cust_name = NULL, @users_id = NULL, @msg = NULL
-- the department's customers; an empty number, name or salesman does not filter
SELECT cust_no, cust_name, users_id FROM customer WHERE dept_no = @dept_no AND cust_no LIKE ifnull(@cust_no, '') || '%'
	AND cust_name LIKE '%' || ifnull(@cust_name, '') || '%' AND (ifnull(@users_id, '') = '' OR users_id = @users_id) ORDER BY cust_no;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";
