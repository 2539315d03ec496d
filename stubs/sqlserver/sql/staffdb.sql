-- SQL Server stand-in (not SQL Server): catalog staffdb, staff and IT managers; the form of this
-- file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of maindb.sql.
CREATE TABLE staff (emp_no char(5) PRIMARY KEY, login_id varchar(16) COLLATE NOCASE, emp_name nvarchar(20), emp_sex nvarchar(6), post nvarchar(20));
INSERT INTO staff VALUES ('E0001', 'wang', '王小明', '男', '工程师'), ('E0002', 'li', '李美华', '女', '业务专员'), ('E0003', 'chen', '陈大同', '男', '课长');
-- IT staff of a factory: grade 1 manages, grade 2 stands in for the manager
CREATE TABLE itmanager (fact_no char(1), grade char(1), emp_no char(5));
INSERT INTO itmanager VALUES ('1', '1', 'E0001'), ('1', '2', 'E0003'), ('1', '2', 'E0002'), ('2', '1', 'E0003');

-- PROC JNQempinfo @emp_no, @emp_name = NULL, @emp_sex = NULL, @post = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT emp_name AS "@emp_name", emp_sex AS "@emp_sex", post AS "@post", 'Y' AS "@msg" FROM staff WHERE emp_no = @emp_no;

-- PROC JNQuserinfo @login_id, @msg = NULL
SELECT CASE WHEN count(*) > 0 THEN 'Y' ELSE 'N' END AS "@msg" FROM staff WHERE login_id = @login_id;

-- PROC JNQitmanager @fact_no, @grade
SELECT i.emp_no, s.emp_name, s.post FROM itmanager i JOIN staff s ON s.emp_no = i.emp_no WHERE i.fact_no = @fact_no AND i.grade = @grade ORDER BY i.emp_no;
