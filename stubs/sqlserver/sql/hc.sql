-- SQL Server stand-in (not SQL Server): catalog hc, customers, product specifications and export
-- contracts; the form of this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of
-- maindb.sql.
CREATE TABLE gs07a (cust_no varchar(15) PRIMARY KEY, cust_abbr nvarchar(12), cust_name nvarchar(40), cust_address nvarchar(60), users_id varchar(5));
INSERT INTO gs07a VALUES ('C001', '华新', '华新纺织有限公司', '上海市浦东新区张江路1号', 'E0002'),
	('C002', '大同', '大同贸易股份有限公司', '广州市天河区体育西路8号', 'E0003'), ('C003', 'Acme', 'Acme Textiles Ltd.', '1 Mill Road, Leeds', 'E0002');
CREATE TABLE prodspec (prod_no varchar(4), prod_spec varchar(9), spec_item nvarchar(20), spec_value varchar(20));
INSERT INTO prodspec VALUES ('P100', '150D/48F', '纤度', '150D'), ('P100', '150D/48F', '断裂强度', '3.8cN/dtex'), ('P100', '75D/36F', '纤度', '75D');
-- contracts: dept_type 'E' export, 'S' domestic
CREATE TABLE manualexp (dept_no char(4), manual_no varchar(12), dept_type char(1), cust_no varchar(15), amount int);
INSERT INTO manualexp VALUES ('D200', 'EX2026-001', 'E', 'C003', 52000), ('D200', 'EX2026-002', 'E', 'C003', 18000), ('D200', 'DM2026-001', 'S', 'C001', 300000),
	('D200', 'DM2026-002', 'S', 'C002', 120000);

-- PROC JNQgs07a @cust_no = NULL, @cust_name = NULL
-- customers whose number starts with @cust_no and whose name holds @cust_name; an empty one does not filter
SELECT cust_no, cust_abbr, cust_name, cust_address, users_id FROM gs07a
	WHERE cust_no LIKE ifnull(@cust_no, '') || '%' AND cust_name LIKE '%' || ifnull(@cust_name, '') || '%' ORDER BY cust_no;

-- PROC class_customerinfo @cust_no, @cust_abbr = NULL, @cust_name = NULL, @cust_address = NULL, @users_id = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT cust_abbr AS "@cust_abbr", cust_name AS "@cust_name", cust_address AS "@cust_address", users_id AS "@users_id", 'Y' AS "@msg" FROM gs07a WHERE cust_no = @cust_no;

-- PROC class_prodspec @prod_no, @prod_spec, @msg = NULL
SELECT spec_item, spec_value FROM prodspec WHERE prod_no = @prod_no AND prod_spec = @prod_spec ORDER BY spec_item;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC JSQmanualexport @dept_no, @manual_no = '', @dept_type = 'E'
SELECT manual_no, cust_no, amount FROM manualexp WHERE dept_no = @dept_no AND dept_type = @dept_type AND manual_no LIKE ifnull(@manual_no, '') || '%' ORDER BY manual_no;

-- PROC JSQautoManual @dept_no, @filters = ''
SELECT manual_no FROM manualexp WHERE dept_no = @dept_no AND manual_no LIKE '%' || ifnull(@filters, '') || '%' ORDER BY manual_no;
