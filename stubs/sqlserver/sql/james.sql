-- SQL Server stand-in (not SQL Server): catalog james, the menus: programs, reports and who may use
-- them; the form of this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of
-- maindb.sql.
-- a program of a system; prog_id's first three characters are its parts 1 to 3, licence_no the
-- security level it needs, main 'Y' for a main program
CREATE TABLE prog (sys_no char(2), prog_id char(5), intranet_no char(1), prog_name nvarchar(50), prog_tips nvarchar(50), prog_url nvarchar(250), prog_param nvarchar(50),
	licence_no nvarchar(2), update_emp char(5), update_date datetime, srv_emp char(5), phone varchar(30), main char(1), PRIMARY KEY (sys_no, prog_id));
INSERT INTO prog VALUES
	('HR', 'A1101', 'I', '员工资料', '查询员工基本资料', '/hr/emp.aspx', 'mode=q', '1', 'E0001', '2026-03-01 09:30:00', 'E0001', '2301', 'Y'),
	('HR', 'A1102', 'I', '合同资料', '员工合同', '/hr/contract.aspx', '', '3', 'E0001', '2026-03-02 10:00:00', 'E0001', '2301', 'N'),
	('HR', 'A1201', 'E', '外部招聘', '招聘公告', '/hr/job.aspx', '', '1', 'E0001', '2026-03-05 14:00:00', 'E0001', '2301', 'N'),
	('HR', 'A2101', 'I', '薪资作业', '薪资计算', '/hr/pay.aspx', '', '5', 'E0001', '2026-04-01 08:00:00', 'E0001', '2301', 'Y'),
	('SA', 'B1101', 'I', '订单录入', '外销订单', '/sa/order.aspx', 'new=1', '2', 'E0003', '2026-05-10 16:45:00', 'E0002', '2302', 'Y'),
	('SA', 'B1102', 'I', '出货通知', '出货通知单', '/sa/ship.aspx', '', '2', 'E0003', '2026-05-11 11:15:00', 'E0002', '2302', 'N');
-- a user's security level in a system
CREATE TABLE userlevel (login_id varchar(16) COLLATE NOCASE, emp_no char(5), sys_no char(2), level int);
INSERT INTO userlevel VALUES ('wang', 'E0001', 'HR', 5), ('wang', 'E0001', 'SA', 1), ('li', 'E0002', 'HR', 1), ('li', 'E0002', 'SA', 2);
CREATE TABLE progprivate (emp_no char(5), sys_no char(2), prog_id char(5));
INSERT INTO progprivate VALUES ('E0001', 'HR', 'A1101'), ('E0001', 'HR', 'A1102'), ('E0001', 'SA', 'B1101'), ('E0002', 'SA', 'B1101');
-- the second-level menu groups under each first-level one
CREATE TABLE menugroup (id1_no char(1), id2_no char(1), group_name nvarchar(20));
INSERT INTO menugroup VALUES ('A', '1', '人事资料'), ('A', '2', '薪资'), ('B', '1', '业务作业');
CREATE TABLE progreport (sys_no char(2), prog_id char(5), rpt_no varchar(10), rpt_name nvarchar(50), rpt_url nvarchar(250));
INSERT INTO progreport VALUES ('HR', 'A1101', 'R01', '员工名册', '/rpt/emplist.aspx'), ('HR', 'A1101', 'R02', '部门人数统计', '/rpt/deptcount.aspx'),
	('SA', 'B1101', 'R01', '订单明细', '/rpt/orders.aspx');

-- PROC JNQmenuproperty @sys_no, @prog_id, @intranet_no = NULL, @prog_name = NULL, @prog_tips = NULL, @prog_url = NULL, @prog_param = NULL, @licence_no = NULL, @update_emp = NULL, @update_date = NULL, @srv_emp = NULL, @phone = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT intranet_no AS "@intranet_no", prog_name AS "@prog_name", prog_tips AS "@prog_tips", prog_url AS "@prog_url", prog_param AS "@prog_param",
	licence_no AS "@licence_no", update_emp AS "@update_emp", update_date AS "@update_date", srv_emp AS "@srv_emp", phone AS "@phone", 'Y' AS "@msg"
	FROM prog WHERE sys_no = @sys_no AND prog_id = @prog_id;

-- PROC JNQmenutable @sys_no = NULL, @prog_id1 = '', @prog_id2 = '', @prog_id3 = '', @intranet_no = '', @emp_no = NULL, @msg = NULL
-- without @sys_no the main programs of every system; an empty part or flag does not filter; with
-- @emp_no only the programs whose level is within the employee's level in that system
SELECT sys_no, prog_id, prog_name, prog_tips, prog_url, prog_param, intranet_no FROM prog p
	WHERE (sys_no = @sys_no OR @sys_no IS NULL AND main = 'Y')
	AND (ifnull(@prog_id1, '') = '' OR substr(prog_id, 1, 1) = @prog_id1) AND (ifnull(@prog_id2, '') = '' OR substr(prog_id, 2, 1) = @prog_id2)
	AND (ifnull(@prog_id3, '') = '' OR substr(prog_id, 3, 1) = @prog_id3) AND (ifnull(@intranet_no, '') = '' OR intranet_no = @intranet_no)
	AND (@emp_no IS NULL OR CAST(licence_no AS int) <= (SELECT max(level) FROM userlevel u WHERE u.emp_no = @emp_no AND u.sys_no = p.sys_no))
	ORDER BY sys_no, prog_id;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC JFQprogprivate @emp_no, @prog_id1 = '', @prog_id2 = '', @msg = NULL
SELECT p.sys_no, p.prog_id, p.prog_name, p.prog_url, p.prog_param FROM progprivate v JOIN prog p ON p.sys_no = v.sys_no AND p.prog_id = v.prog_id
	WHERE v.emp_no = @emp_no AND (ifnull(@prog_id1, '') = '' OR substr(p.prog_id, 1, 1) = @prog_id1)
	AND (ifnull(@prog_id2, '') = '' OR substr(p.prog_id, 2, 1) = @prog_id2) ORDER BY p.sys_no, p.prog_id;
SELECT CASE WHEN @rowcount > 0 THEN 'Y' ELSE 'N' END AS "@msg";

-- PROC JNQlicence @login_id, @sys_no, @prog_id, @msg = NULL
-- 'Y' when the user's level in the system reaches the program's licence_no, else 'R'; 'N' no such program
SELECT 'N' AS "@msg";
SELECT CASE WHEN ifnull((SELECT max(level) FROM userlevel WHERE login_id = @login_id AND sys_no = @sys_no), -1) >= CAST(licence_no AS int) THEN 'Y' ELSE 'R' END AS "@msg"
	FROM prog WHERE sys_no = @sys_no AND prog_id = @prog_id;

-- PROC JNQmenuprogid1 @id1_no
SELECT id1_no, id2_no, group_name FROM menugroup WHERE id1_no = @id1_no ORDER BY id2_no;

-- PROC JNQmenuReport @sys_no, @prog_id
SELECT rpt_no, rpt_name, rpt_url FROM progreport WHERE sys_no = @sys_no AND prog_id = @prog_id ORDER BY rpt_no;
