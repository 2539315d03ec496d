-- SQL Server stand-in (not SQL Server): catalog hc, customers, product specifications and export
-- contracts; the form of this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of
-- maindb.sql.
CREATE TABLE gs07a (cust_no varchar(15) PRIMARY KEY, cust_abbr nvarchar(12), cust_name nvarchar(40), cust_address nvarchar(60), users_id varchar(5));
INSERT INTO gs07a VALUES ('C001', '华新', '华新纺织有限公司', '上海市浦东新区张江路1号', 'E0002'),
	('C002', '大同', '大同贸易股份有限公司', '广州市天河区体育西路8号', 'E0003'), ('C003', 'Acme', 'Acme Textiles Ltd.', '1 Mill Road, Leeds', 'E0002');

-- PROC JNQgs07a @cust_no = NULL, @cust_name = NULL
-- customers whose number starts with @cust_no and whose name holds @cust_name; an empty one does not filter
SELECT cust_no, cust_abbr, cust_name, cust_address, users_id FROM gs07a
	WHERE cust_no LIKE ifnull(@cust_no, '') || '%' AND cust_name LIKE '%' || ifnull(@cust_name, '') || '%' ORDER BY cust_no;

-- PROC class_customerinfo @cust_no, @cust_abbr = NULL, @cust_name = NULL, @cust_address = NULL, @users_id = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT cust_abbr AS "@cust_abbr", cust_name AS "@cust_name", cust_address AS "@cust_address", users_id AS "@users_id", 'Y' AS "@msg" FROM gs07a WHERE cust_no = @cust_no;
