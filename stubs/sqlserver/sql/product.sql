-- SQL Server stand-in (not SQL Server): catalog product, customers' salesmen, products, lots and
-- sheets; the form of this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of
-- maindb.sql.
-- the salesman of a customer in a department
CREATE TABLE kh06 (dept_no char(4), cust_no varchar(15), emp_sales varchar(5), PRIMARY KEY (dept_no, cust_no));
INSERT INTO kh06 VALUES ('D200', 'C001', 'E0002'), ('D200', 'C002', 'E0003');
-- the products and machines of a department
CREATE TABLE prodmach (dept_no char(4), mach_no varchar(10), prod_no varchar(4));
INSERT INTO prodmach VALUES ('D300', 'M01', 'P100'), ('D300', 'M02', 'P100'), ('D300', 'M03', 'P200');
CREATE TABLE prod (prod_no varchar(4) PRIMARY KEY, prod_name nvarchar(30), corp char(1), dept_no char(4), prod_group varchar(3), state varchar(4));
INSERT INTO prod VALUES ('P100', '涤纶长丝', 'A', 'D300', 'FDY', '2'), ('P110', '涤纶低弹丝', 'A', 'D300', 'FDY', '2'), ('P120', '试产长丝', 'A', 'D300', 'FDY', '1'),
	('P200', '锦纶丝', 'A', 'D300', 'NYL', '2');
-- stock (kcun) by lot, and the transport specifications of products
CREATE TABLE kcun (dept_no char(4), lot_no varchar(30), prod_no varchar(4), packing_no varchar(10), grade char(1), qty int);
INSERT INTO kcun VALUES ('D300', 'L2611-001', 'P100', 'BX01', 'A', 120), ('D300', 'L2611-001', 'P100', 'BX02', 'B', 30), ('D300', 'L2611-002', 'P110', 'BX03', 'A', 80),
	('D300', 'L2612-001', 'P200', 'BX04', 'A', 55);
CREATE TABLE transpec (dept_no char(4), prod_no varchar(4), spec varchar(20), packing nvarchar(20));
INSERT INTO transpec VALUES ('D300', 'P100', '150D/48F', '纸箱'), ('D300', 'P110', '150D/96F', '纸箱'), ('D300', 'P200', '70D/24F', '托盘');
-- process sheets of each kind (table_name) with their customer and product
CREATE TABLE sheet (table_name varchar(20), dept_no char(4), sheet_no varchar(6), cust_no varchar(15), cust_name nvarchar(50), prod_no varchar(4), state_no char(1));
INSERT INTO sheet VALUES ('flowsheet', 'D300', 'S26001', 'C001', '华新纺织有限公司', 'P100', '1'), ('flowsheet', 'D300', 'S26002', 'C002', '大同贸易股份有限公司', 'P110', '1'),
	('flowsheet', 'D300', 'S26003', 'C001', '华新纺织有限公司', 'P200', '2'), ('ordersheet', 'D300', 'S26101', 'C003', 'Acme Textiles Ltd.', 'P100', '1');
-- the items each autocomplete box offers
CREATE TABLE autolist (boxid varchar(20), item_value varchar(20), item_text nvarchar(40));
INSERT INTO autolist VALUES ('prod_no', 'P100', '涤纶长丝'), ('prod_no', 'P110', '涤纶低弹丝'), ('prod_no', 'P200', '锦纶丝'), ('cust_no', 'C001', '华新纺织有限公司'),
	('cust_no', 'C002', '大同贸易股份有限公司');

-- PROC JSEkh06 @dept_no, @cust_no, @emp_sales, @msg = NULL
INSERT INTO kh06 VALUES (@dept_no, @cust_no, @emp_sales) ON CONFLICT (dept_no, cust_no) DO UPDATE SET emp_sales = excluded.emp_sales;
SELECT 'Y' AS "@msg";

-- PROC JSQkh06emp @dept_no, @cust_no, @emp_sales = NULL
SELECT emp_sales AS "@emp_sales" FROM kh06 WHERE dept_no = @dept_no AND cust_no = @cust_no;

-- PROC JNQsalesfromcust @dept_no, @cust_no, @emp_sales = NULL
SELECT emp_sales AS "@emp_sales" FROM kh06 WHERE dept_no = @dept_no AND cust_no = @cust_no;

-- PROC JNQsalesfromcustomer @cust_no, @emp_no = NULL
SELECT emp_sales AS "@emp_no" FROM kh06 WHERE cust_no = @cust_no ORDER BY dept_no LIMIT 1;

-- PROC class_dept2prod @dept_no, @msg = NULL
SELECT m.mach_no, m.prod_no, p.prod_name FROM prodmach m LEFT JOIN prod p ON p.prod_no = m.prod_no WHERE m.dept_no = @dept_no ORDER BY m.mach_no;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC class_prod @corp = '', @dept_no = '', @prod_group = '', @state = ''
-- an empty value does not filter
SELECT prod_no, prod_name, prod_group FROM prod WHERE (ifnull(@corp, '') = '' OR corp = @corp) AND (ifnull(@dept_no, '') = '' OR dept_no = @dept_no)
	AND (ifnull(@prod_group, '') = '' OR prod_group = @prod_group) AND (ifnull(@state, '') = '' OR state = @state) ORDER BY prod_no;

-- PROC JSQ139672fromkcun @user_dept, @lot_no
SELECT lot_no, prod_no, packing_no, grade, qty FROM kcun WHERE dept_no = @user_dept AND lot_no = @lot_no ORDER BY packing_no;

-- PROC JSQ1396fromLot_no @dept_no, @searchwhere = ''
-- the lots whose number holds the typed text
SELECT lot_no, prod_no, sum(qty) AS qty FROM kcun WHERE dept_no = @dept_no AND lot_no LIKE '%' || ifnull(@searchwhere, '') || '%' GROUP BY lot_no, prod_no ORDER BY lot_no;

-- PROC JSQ139fromtranspec @user_dept, @searchwhere = ''
SELECT prod_no, spec, packing FROM transpec WHERE dept_no = @user_dept AND (prod_no || ' ' || spec) LIKE '%' || ifnull(@searchwhere, '') || '%' ORDER BY prod_no;

-- PROC JSQsheetcust @table_name, @dept_no, @sheet_no = '', @cust_no = '', @cust_name = '', @state_no = ''
SELECT sheet_no, cust_no, cust_name, state_no FROM sheet WHERE table_name = @table_name AND dept_no = @dept_no AND sheet_no LIKE ifnull(@sheet_no, '') || '%'
	AND cust_no LIKE ifnull(@cust_no, '') || '%' AND cust_name LIKE '%' || ifnull(@cust_name, '') || '%' AND (ifnull(@state_no, '') = '' OR state_no = @state_no) ORDER BY sheet_no;

-- PROC JSQsheetprod @table_name, @dept_no, @sheet_no = '', @state_no = ''
SELECT s.sheet_no, s.prod_no, p.prod_name, s.state_no FROM sheet s LEFT JOIN prod p ON p.prod_no = s.prod_no WHERE s.table_name = @table_name AND s.dept_no = @dept_no
	AND s.sheet_no LIKE ifnull(@sheet_no, '') || '%' AND (ifnull(@state_no, '') = '' OR s.state_no = @state_no) ORDER BY s.sheet_no;

-- PROC JSQautocomplete @boxid, @searchwhere = ''
SELECT item_value, item_text FROM autolist WHERE boxid = @boxid AND (item_value LIKE ifnull(@searchwhere, '') || '%' OR item_text LIKE '%' || ifnull(@searchwhere, '') || '%') ORDER BY item_value;

-- PROC JSQautosearch @boxid, @searchwhere = '', @dept_no, @sheet_no = ''
-- the sheets of kind @boxid whose number starts with the typed text, or only those after @sheet_no when it is given
SELECT sheet_no, cust_name, prod_no FROM sheet WHERE table_name = @boxid AND dept_no = @dept_no AND sheet_no LIKE ifnull(@searchwhere, '') || '%'
	AND sheet_no > ifnull(@sheet_no, '') ORDER BY sheet_no;

-- PROC JNQpagination @dbname, @tbname, @PageCurrent = 1, @PageSize = 10, @FieldShow = '*', @Where = '', @FieldOrder = '', @RecordCount, @PageCount = NULL
-- page @PageCurrent of table @tbname of catalog @dbname, after the navigation info (record count,
-- page count, current page) as a result set of its own
SELECT count(*) AS "@total" FROM {@dbname?main}.{@tbname} WHERE {@Where?1 = 1};
SELECT @total AS RecordCount, (@total + @PageSize - 1) / @PageSize AS PageCount, @PageCurrent AS PageCurrent;
SELECT @total AS "@RecordCount", (@total + @PageSize - 1) / @PageSize AS "@PageCount";
SELECT {@FieldShow?*} FROM {@dbname?main}.{@tbname} WHERE {@Where?1 = 1} ORDER BY {@FieldOrder?1} LIMIT @PageSize OFFSET max(@PageCurrent - 1, 0) * @PageSize;
