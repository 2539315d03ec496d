-- SQL Server stand-in (not SQL Server): catalog hs, consignees; the form of this file is described in
-- stubs/sqlserver/Catalogs.cs, @msg at the top of maindb.sql.
CREATE TABLE consignee (consignee_no varchar(15) PRIMARY KEY, consignee_name nvarchar(40), consignee_address nvarchar(60));
INSERT INTO consignee VALUES ('S001', '华新纺织南通仓', '南通市港闸区永兴路2号'), ('S002', '大同贸易黄埔仓', '广州市黄埔区港前路5号'), ('S003', 'Acme Leeds Depot', '7 Dock Street, Leeds');

-- PROC class_consignee @consignee_no = NULL, @consignee_name = NULL, @msg = NULL
SELECT consignee_no, consignee_name, consignee_address FROM consignee
	WHERE consignee_no LIKE ifnull(@consignee_no, '') || '%' AND consignee_name LIKE '%' || ifnull(@consignee_name, '') || '%' ORDER BY consignee_no;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC class_consigneeinfo @consignee_no, @consignee_name = NULL, @consignee_address = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT consignee_name AS "@consignee_name", consignee_address AS "@consignee_address", 'Y' AS "@msg" FROM consignee WHERE consignee_no = @consignee_no;
