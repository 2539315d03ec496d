-- SQL Server stand-in (not SQL Server): catalog maindb, users and their profiles; the form of these
-- files is described at the top of stubs/sqlserver/Catalogs.cs.
-- @msg, the one-character status that the procedures of every catalog return:
--   'Y' found, allowed or done;   'N' no row for that key;   'R' refused by a rule of the procedure.
CREATE TABLE dept (dept_no char(4) PRIMARY KEY, dept_rs varchar(20), cost_no char(4), cc_name nvarchar(20), ke_name nvarchar(20));
INSERT INTO dept VALUES ('D100', '资讯部', 'C100', '资讯中心', '系统课'), ('D200', '业务部', 'C200', '业务中心', '外销课');
CREATE TABLE employee (emp_no char(5) PRIMARY KEY, emp_name nvarchar(20), emp_sex nvarchar(10), email varchar(30), corp char(1), fact char(2), dept_no char(4), dept_old char(4));
INSERT INTO employee VALUES ('E0001', '王小明', '男', 'wang@example.com', 'A', 'F1', 'D100', 'D900'),
	('E0002', '李美华', '女', 'li@example.com', 'A', 'F2', 'D200', NULL);
CREATE TABLE userinfo (login_id varchar(16) PRIMARY KEY COLLATE NOCASE, login_pw nvarchar(50), emp_no char(5), grade varchar(1), phone varchar(20), area_no char(1), state_no varchar(1));
INSERT INTO userinfo VALUES ('wang', 'pw-wang', 'E0001', '1', '2301', 'N', '1'), ('li', 'pw-li', 'E0002', '2', '2302', 'S', '1');
-- a table whose name needs quoting
CREATE TABLE "user's [log]" (log_id integer PRIMARY KEY, login_id varchar(16) NOT NULL, note nvarchar(50));

-- PROC JNQuserinfoproperty @login_id, @login_pw = NULL, @emp_no = NULL, @emp_name = NULL, @grade = NULL, @email = NULL, @phone = NULL, @corp = NULL, @fact = NULL, @dept_no = NULL, @dept_old = NULL, @dept_rs = NULL, @cost_no = NULL, @area_no = NULL, @state_no = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT u.login_pw AS "@login_pw", u.emp_no AS "@emp_no", e.emp_name AS "@emp_name", u.grade AS "@grade", e.email AS "@email", u.phone AS "@phone",
	e.corp AS "@corp", e.fact AS "@fact", e.dept_no AS "@dept_no", e.dept_old AS "@dept_old", d.dept_rs AS "@dept_rs", d.cost_no AS "@cost_no",
	u.area_no AS "@area_no", u.state_no AS "@state_no", 'Y' AS "@msg"
	FROM userinfo u JOIN employee e ON e.emp_no = u.emp_no LEFT JOIN dept d ON d.dept_no = e.dept_no WHERE u.login_id = @login_id;

-- PROC JNQuserinformation @login_id, @dept_no = NULL, @cc_name = NULL, @ke_name = NULL, @cost_no = NULL, @emp_no = NULL, @emp_name = NULL, @emp_sex = NULL, @email = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT e.dept_no AS "@dept_no", d.cc_name AS "@cc_name", d.ke_name AS "@ke_name", d.cost_no AS "@cost_no", e.emp_no AS "@emp_no",
	e.emp_name AS "@emp_name", e.emp_sex AS "@emp_sex", e.email AS "@email", 'Y' AS "@msg"
	FROM userinfo u JOIN employee e ON e.emp_no = u.emp_no LEFT JOIN dept d ON d.dept_no = e.dept_no WHERE u.login_id = @login_id;

-- PROC JNEupdatepassword @login_id, @login_pw, @msg = NULL
UPDATE userinfo SET login_pw = @login_pw WHERE login_id = @login_id;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC JNQTableLayout @cmd
-- @cmd is the catalog query of autoprogram.cmdTableLayout or cmdTableLayoutALL: the columns of the
-- table in its object_id('...') come back under the column names of its select list
DROP TABLE IF EXISTS temp.layout;
CREATE TEMP TABLE layout AS SELECT cid + 1 AS colid, name, pk, "notnull", dflt_value,
	lower(CASE WHEN instr(type, '(') > 0 THEN substr(type, 1, instr(type, '(') - 1) ELSE type END) AS coltype,
	CASE WHEN instr(type, '(') > 0 THEN CAST(substr(type, instr(type, '(') + 1) AS int) WHEN type LIKE '%int%' THEN 10 WHEN type = 'datetime' THEN 23 END AS length
	FROM pragma_table_info(objectpart(@cmd, 3), CASE WHEN objectpart(@cmd, 1) = 'maindb' COLLATE NOCASE THEN 'main' ELSE objectpart(@cmd, 1) END);
IF (instr(@cmd, 'col_Sn') > 0) SELECT colid AS col_Sn, name AS col_Name, CASE WHEN pk > 0 THEN '√' ELSE '' END AS col_PK, coltype AS col_Type, length AS col_Length,
	CASE WHEN "notnull" = 0 AND pk = 0 THEN '√' ELSE '' END AS col_AllowNull FROM layout ORDER BY colid;
IF (instr(@cmd, 'col_Sn') = 0) SELECT colid, name AS colname, CASE WHEN pk > 0 AND coltype = 'integer' THEN '√' ELSE '' END AS isidentity, CASE WHEN pk > 0 THEN '√' ELSE '' END AS isPK,
	coltype, CASE WHEN coltype LIKE 'n%char' THEN 2 * length WHEN coltype LIKE '%int%' THEN 4 WHEN coltype = 'datetime' THEN 8 ELSE length END AS bitsize, length, 0 AS scale,
	CASE WHEN "notnull" = 0 AND pk = 0 THEN '√' ELSE '' END AS isnullable, ifnull(dflt_value, '') AS defaultvalue, '' AS coldescription FROM layout ORDER BY colid;

-- PROC JNQdatabaselist
SELECT CASE name WHEN 'main' THEN 'maindb' ELSE name END AS name FROM pragma_database_list WHERE name <> 'temp' ORDER BY 1;

-- PROC JNQtablelist @dbname
SELECT name FROM pragma_table_list WHERE schema = CASE WHEN @dbname = 'maindb' COLLATE NOCASE THEN 'main' ELSE @dbname END COLLATE NOCASE
	AND type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name;
