-- SQL Server stand-in (not SQL Server): catalog hj, personnel, workflow and code lists; the form of
-- this file is described in stubs/sqlserver/Catalogs.cs, @msg at the top of maindb.sql.
CREATE TABLE empinfo (emp_no char(5) PRIMARY KEY, user_id varchar(16) COLLATE NOCASE, emp_name nvarchar(20), emp_sex nvarchar(6), post nvarchar(20), A0188 int,
	posts nvarchar(20), dept_code nvarchar(20), dept_part nvarchar(20), dept_name nvarchar(128), email nvarchar(30), corp_name nvarchar(20),
	dept_no char(4), cost_no char(4), cc_name nvarchar(20), ke_name nvarchar(20));
INSERT INTO empinfo VALUES
	('E0001', 'wang', '王小明', '男', '工程师', 1001, '系统管理员', 'D100', '系统课', '资讯部', 'wang@example.com', '纺织事业部', 'D100', 'C100', '资讯中心', '系统课'),
	('E0002', 'li', '李美华', '女', '业务专员', 1002, '外销业务', 'D200', '外销课', '业务部', 'li@example.com', '纺织事业部', 'D200', 'C200', '业务中心', '外销课'),
	('E0003', 'chen', '陈大同', '男', '课长', 1003, '主管', 'D200', '外销课', '业务部', 'chen@example.com', '纺织事业部', 'D200', 'C200', '业务中心', '外销课');
CREATE TABLE contract (emp_no char(5), contract_no varchar(10), contract_type nvarchar(10), start_date datetime, end_date datetime);
INSERT INTO contract VALUES ('E0001', 'HT2020-01', '定期', '2020-01-01', '2022-12-31'), ('E0001', 'HT2023-07', '不定期', '2023-01-01', NULL),
	('E0002', 'HT2021-03', '定期', '2021-03-01', '2024-02-29');
-- flow managers of a department: kind 'M' manager, 'D' deputy
CREATE TABLE fwmanager (dept_no char(4), emp_no char(5), kind char(1));
INSERT INTO fwmanager VALUES ('D100', 'E0001', 'M'), ('D200', 'E0003', 'M'), ('D200', 'E0002', 'D');
-- workflow sheets waiting ('W') for an employee, or done ('D'); more_no marks the sheets of an M job
CREATE TABLE flowsheet (sheet_no varchar(10) PRIMARY KEY, emp_no char(5), prog_id char(5), more_no char(1), subject nvarchar(50), state char(1), sheet_date datetime);
INSERT INTO flowsheet VALUES ('F2026001', 'E0003', 'B1101', NULL, '华新纺织订单审核', 'W', '2026-11-02'), ('F2026002', 'E0003', 'B1102', NULL, '大同贸易出货审核', 'W', '2026-11-03'),
	('F2026003', 'E0003', 'A1102', 'M', '合同续签', 'W', '2026-11-04'), ('F2026004', 'E0003', 'A1102', 'M', '合同变更', 'W', '2026-11-05'),
	('F2026005', 'E0003', 'B1101', NULL, 'Acme 订单审核', 'D', '2026-10-20'), ('F2026006', 'E0001', 'A1101', NULL, '资料更正', 'W', '2026-11-06');
-- code lists: state '2' account subjects, '3' units, '4' payment types, '5' currencies
CREATE TABLE codes (state char(1), code_no varchar(10), code_name nvarchar(30));
INSERT INTO codes VALUES ('2', '1001', '库存现金'), ('2', '1002', '银行存款'), ('2', '1122', '应收账款'), ('3', 'KG', '公斤'), ('3', 'M', '米'), ('3', 'PCS', '件'),
	('4', 'TT', '电汇'), ('4', 'LC', '信用证'), ('5', 'CNY', '人民币'), ('5', 'USD', '美元'), ('5', 'EUR', '欧元');

-- PROC class_empinfo @user_id, @emp_no = NULL, @emp_name = NULL, @emp_sex = NULL, @dept_no = NULL, @cost_no = NULL, @email = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT emp_no AS "@emp_no", emp_name AS "@emp_name", emp_sex AS "@emp_sex", dept_no AS "@dept_no", cost_no AS "@cost_no", email AS "@email", 'Y' AS "@msg"
	FROM empinfo WHERE user_id = @user_id;

-- PROC class_empinfors @emp_no, @emp_name = NULL, @emp_sex = NULL, @post = NULL, @email = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT emp_name AS "@emp_name", emp_sex AS "@emp_sex", post AS "@post", email AS "@email", 'Y' AS "@msg" FROM empinfo WHERE emp_no = @emp_no;

-- PROC class_empinfoall @emp_no, @emp_name = NULL, @emp_sex = NULL, @post = NULL, @A0188 = NULL, @posts = NULL, @dept_code = NULL, @dept_part = NULL, @dept_name = NULL, @email = NULL, @corp_name = NULL, @dept_no = NULL, @cc_name = NULL, @ke_name = NULL, @msg = NULL
SELECT 'N' AS "@msg";
SELECT emp_name AS "@emp_name", emp_sex AS "@emp_sex", post AS "@post", A0188 AS "@A0188", posts AS "@posts", dept_code AS "@dept_code", dept_part AS "@dept_part",
	dept_name AS "@dept_name", email AS "@email", corp_name AS "@corp_name", dept_no AS "@dept_no", cc_name AS "@cc_name", ke_name AS "@ke_name", 'Y' AS "@msg"
	FROM empinfo WHERE emp_no = @emp_no;

-- PROC JNTempno2name @emp_no, @emp_name = NULL
SELECT emp_name AS "@emp_name" FROM empinfo WHERE emp_no = @emp_no;

-- PROC JNTempno2mail @emp_no, @email = NULL
SELECT email AS "@email" FROM empinfo WHERE emp_no = @emp_no;

-- PROC JNQrsforContract @emp_no
SELECT contract_no, contract_type, start_date, end_date FROM contract WHERE emp_no = @emp_no ORDER BY start_date;

-- PROC class_fwmanager @dept_no, @qtype = 'A'
-- qtype 'A' lists every kind, 'M' or 'D' that kind alone
SELECT f.emp_no, e.emp_name, f.kind FROM fwmanager f JOIN empinfo e ON e.emp_no = f.emp_no
	WHERE f.dept_no = @dept_no AND (@qtype = 'A' OR f.kind = @qtype) ORDER BY f.kind DESC, f.emp_no;

-- PROC JNQdept3forDDL @dept1, @dept2 = NULL, @dept3 = NULL
SELECT f.emp_no, e.emp_name, f.dept_no FROM fwmanager f JOIN empinfo e ON e.emp_no = f.emp_no
	WHERE f.dept_no IN (@dept1, @dept2, @dept3) ORDER BY f.dept_no, f.emp_no;

-- PROC JFQflowSheet @emp_no
SELECT sheet_no, prog_id, subject, sheet_date FROM flowsheet WHERE emp_no = @emp_no AND state = 'W' AND ifnull(more_no, '') = '' ORDER BY sheet_no;

-- PROC JFQflowSheetMore @emp_no, @more_no
SELECT sheet_no, prog_id, subject, sheet_date FROM flowsheet WHERE emp_no = @emp_no AND state = 'W' AND more_no = @more_no ORDER BY sheet_no;

-- PROC class_other @state
SELECT code_no, code_name FROM codes WHERE state = @state ORDER BY code_no;

-- PROC JNQquerypage @tbname, @PageCurrent = 1, @PageSize = 10, @FieldShow = '*', @Where = '', @FieldOrder = '', @RecordCount = NULL, @PageCount = NULL
-- the navigation info (record count, page count, current page), then page @PageCurrent of table @tbname
SELECT count(*) AS "@RecordCount", (count(*) + @PageSize - 1) / @PageSize AS "@PageCount" FROM {@tbname} WHERE {@Where?1 = 1};
SELECT @RecordCount AS RecordCount, @PageCount AS PageCount, @PageCurrent AS PageCurrent;
SELECT {@FieldShow?*} FROM {@tbname} WHERE {@Where?1 = 1} ORDER BY {@FieldOrder?1} LIMIT @PageSize OFFSET max(@PageCurrent - 1, 0) * @PageSize;

-- PROC JFQflowSheetAgency @emp_no, @PageCurrent = 1, @PageSize = 10, @RecordCount = NULL, @PageCount = NULL
SELECT count(*) AS "@RecordCount", (count(*) + @PageSize - 1) / @PageSize AS "@PageCount" FROM flowsheet WHERE emp_no = @emp_no;
SELECT @RecordCount AS RecordCount, @PageCount AS PageCount, @PageCurrent AS PageCurrent;
SELECT sheet_no, prog_id, subject, state, sheet_date FROM flowsheet WHERE emp_no = @emp_no ORDER BY sheet_no LIMIT @PageSize OFFSET max(@PageCurrent - 1, 0) * @PageSize;
