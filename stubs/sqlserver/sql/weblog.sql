-- SQL Server stand-in (not SQL Server): catalog weblog, the articles of the web log; the form of this
-- file is described in stubs/sqlserver/Catalogs.cs.
CREATE TABLE article (ArticleID integer PRIMARY KEY, Title nvarchar(100) NOT NULL, Author nvarchar(20), PostTime datetime, Hits int DEFAULT 0);
INSERT INTO article VALUES (1, '内网上线公告', '王小明', '2026-01-05 09:00:00', 120), (2, '新版请假流程', '陈大同', '2026-02-11 14:30:00', 85),
	(3, '外销订单系统说明', '李美华', '2026-03-02 10:15:00', 64), (4, 'Password policy', '王小明', '2026-04-20 08:45:00', 210),
	(5, '春季运动会', '李美华', '2026-05-06 16:00:00', 33), (6, '出货通知单改版', '陈大同', '2026-06-18 11:20:00', 47), (7, '年度盘点安排', '王小明', '2026-07-01 09:30:00', 58);

-- PROC JNQpagination @tbname, @FieldKey, @PageCurrent = 1, @PageSize = 10, @FieldShow = '*', @FieldOrder = '', @Where = '', @PageCount = NULL
-- page @PageCurrent (from 1) of table @tbname; the table, fields, order and condition are SQL fragments
SELECT (count(*) + @PageSize - 1) / @PageSize AS "@PageCount" FROM {@tbname} WHERE {@Where?1 = 1};
SELECT {@FieldShow?*} FROM {@tbname} WHERE {@Where?1 = 1} ORDER BY {@FieldOrder?1}, {@FieldKey} LIMIT @PageSize OFFSET max(@PageCurrent - 1, 0) * @PageSize;
