-- SQL Server stand-in (not SQL Server): catalog brarenex, import declarations; the form of this file
-- is described in stubs/sqlserver/Catalogs.cs.
CREATE TABLE manual (cost_no char(4), manual_code char(1), manual_no varchar(15), import_date datetime, goods nvarchar(40));
INSERT INTO manual VALUES ('C100', 'A', 'A230120260001', '2026-01-15', '涤纶长丝'), ('C100', 'B', 'B230120260002', '2026-02-03', '染料'),
	('C200', 'A', 'A230120260003', '2026-02-20', '棉纱'), ('C200', 'A', 'A230120260004', '2026-03-11', '锦纶切片');

-- PROC class_manual_no @cost_no = NULL, @manual_code = NULL, @manual_no = NULL
-- declarations of the cost centre and kind given, whose number starts with @manual_no; an unset field does not filter
SELECT cost_no, manual_code, manual_no, import_date, goods FROM manual WHERE (ifnull(@cost_no, '') = '' OR cost_no = @cost_no)
	AND (ifnull(@manual_code, '') = '' OR manual_code = @manual_code) AND manual_no LIKE ifnull(@manual_no, '') || '%' ORDER BY manual_no;
