-- SQL Server stand-in (not SQL Server): catalog ldmis2000, the staff list of the departments; the
-- form of this file is described in stubs/sqlserver/Catalogs.cs.
CREATE TABLE emptable (emp_no char(5) PRIMARY KEY, emp_name nvarchar(20), dept_no char(4), post nvarchar(20));
INSERT INTO emptable VALUES ('E0001', '王小明', 'D100', '工程师'), ('E0002', '李美华', 'D200', '业务专员'), ('E0003', '陈大同', 'D200', '课长');

-- PROC JNQemptable @dept_no
SELECT emp_no, emp_name, post FROM emptable WHERE dept_no = @dept_no ORDER BY emp_no;
