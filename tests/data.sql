-- Test data, written straight into the SQLite file behind the SQL Server stand-in once the site is up.
-- "m(d)" dates are this month's day d, "p" dates fall in the previous month.
CREATE TEMP VIEW d AS SELECT datetime('now','localtime','start of month','+1 day') AS m2, datetime('now','localtime','start of month','+4 days') AS m5,
  datetime('now','localtime','start of month','+9 days') AS m10, datetime('now','localtime','start of month','-10 days') AS p;
CREATE TEMP TABLE n(i INTEGER);
WITH RECURSIVE c(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM c WHERE i<12) INSERT INTO n SELECT i FROM c;

INSERT INTO tbUserGroup (GroupName) VALUES ('普通用户组'), ('审批组');
INSERT INTO tbUser (LoginName, LoginPassword, TrueName, GroupID) VALUES ('zhang','123','张三',2), ('li','123','李四',3), ('wang','old','王五',2);
INSERT INTO tbUserGroupAccess (GroupID, AccessID, IsAccess) SELECT 2, a, 0 FROM (SELECT 118 a UNION SELECT 14 UNION SELECT 119 UNION SELECT 68 UNION SELECT 44 UNION SELECT 13 UNION SELECT 123);
INSERT INTO tbUserGroupAccess (GroupID, AccessID, IsAccess) VALUES (3,118,1);

INSERT INTO tbNews (UserID, Title, Content, CreateDate) SELECT 1, '公司年会通知', '年会于本月底举行', m2 FROM d;
INSERT INTO tbNews (UserID, Title, Content, CreateDate) SELECT 1, '系统上线公告', 'MicroERP 正式上线', m5 FROM d;
INSERT INTO tbMyTranscation (UserID, Title, OptDate, Content, OptTag, CreateDate) SELECT 1, '拜访客户', m10, '拜访华东机械', '未办理', m2 FROM d;
INSERT INTO tbMyTranscation (UserID, Title, OptDate, Content, OptTag, CreateDate) SELECT 1, '提交报表', m5, '月度报表', '已办理', m2 FROM d;

INSERT INTO tbEmployee (EmployeeName) VALUES ('王五'), ('赵六');
INSERT INTO tbBaoXiao (BillCode, ZhaiYao, EmployeeID, Price, CreateEmployee, CreateDate) SELECT printf('BX-%03d',i), '差旅报销'||i, 1, 100+i, '赵六', m2 FROM n, d;
INSERT INTO tbBaoXiao (BillCode, ZhaiYao, EmployeeID, Price, Checker, CreateEmployee, CreateDate) SELECT 'BX-A01', '已审报销', 2, 50, '李四', '赵六', m2 FROM d;
INSERT INTO tbBaoXiao (BillCode, ZhaiYao, EmployeeID, Price, CreateEmployee, CreateDate) SELECT 'BX-L01', '上月报销', 2, 60, '赵六', p FROM d;
INSERT INTO tbYuSuan (BillCode, ZhaiYao, EmployeeID, Price, CreateEmployee, CreateDate) SELECT printf('YN-%03d',i), '部门预算'||i, 1, 800, '赵六', m2 FROM n, d;
INSERT INTO tbYuSuan (BillCode, ZhaiYao, EmployeeID, Price, Checker, CreateEmployee, CreateDate) SELECT 'YN-A01', '已审预算', 2, 50, '李四', '赵六', m2 FROM d;
INSERT INTO tbYuSuan (BillCode, ZhaiYao, EmployeeID, Price, CreateEmployee, CreateDate) SELECT 'YN-L01', '上月预算', 2, 60, '赵六', p FROM d;
INSERT INTO tbYuSuanDetail (BillID, YNItem, YNPrice) VALUES (12,'差旅费',500), (12,'办公费',300);
INSERT INTO tbBillCGSQ (BillCode, EmployeeID, Remark, TotalPrice, CreateEmployee, CreateDate) SELECT printf('CG-%03d',i), 2, '车间采购'||i, 2965, '赵六', m2 FROM n, d;
INSERT INTO tbBillCGSQ (BillCode, EmployeeID, Remark, TotalPrice, PiZhunEmployee, CreateEmployee, CreateDate) SELECT 'CG-A01', 2, '已批采购', 50, '李四', '赵六', m2 FROM d;
INSERT INTO tbBillCGSQ (BillCode, EmployeeID, Remark, TotalPrice, CreateEmployee, CreateDate) SELECT 'CG-L01', 2, '上月采购', 60, '赵六', p FROM d;
INSERT INTO tbBillCGSQDetail (BillID, GoodsID, UnitPrice, DQQuantity, SQQuantity, Price) VALUES (12,1,2.5,150,10,25), (12,2,120,30,24,2880);

INSERT INTO tbGoods (Code, GoodsName, Standard, Unit, CostUnitPrice, UpQty, DownQty) VALUES
  ('G001','螺丝','M6','个',2.5,100,10), ('G002','钢板','2mm','张',120,0,50), ('G003','油漆','5L','桶',80,0,0);
INSERT INTO tbDepot (DepotName) VALUES ('主仓库'), ('备品库');
INSERT INTO tbGoodsQuantity (DepotID, GoodsID, Quantity) VALUES (1,1,100), (2,1,50), (1,2,30), (1,3,10);
INSERT INTO tbDepotInOutAccount (DepotID, GoodsID, BillTypeID, BillCode, Description, PreviousQuantity, InQuantity, OutQuantity, LastQuantity, OutUnitPrice, CreateDate)
  SELECT 1, 1, 15, 'CK-001', '销售出库', 160, 0, 10, 150, 4, m5 FROM d;
INSERT INTO tbDepotInOutAccount (DepotID, GoodsID, BillTypeID, BillCode, Description, PreviousQuantity, InQuantity, OutQuantity, LastQuantity, CreateDate)
  SELECT 1, 2, 1, printf('RK-%03d',i), '采购入库', i, 1, 0, i+1, m10 FROM n, d WHERE i<=11;
INSERT INTO tbDepotInOutAccount (DepotID, GoodsID, BillTypeID, BillCode, Description, PreviousQuantity, InQuantity, OutQuantity, LastQuantity, OutUnitPrice, CreateDate)
  SELECT 1, 1, 15, 'CK-000', '上月出库', 170, 0, 10, 160, 9, p FROM d;

INSERT INTO tbCustomer (CompanyName, YSYE) VALUES ('华东机械',5000), ('北方贸易',1200.5);
INSERT INTO tbCustomerAccount (CustomerID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YS-001', '销售发货', 4000, 1000, 0, 5000, m5 FROM d;
INSERT INTO tbCustomerAccount (CustomerID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YS-000', '上月发货', 3000, 1000, 0, 4000, p FROM d;
INSERT INTO tbSupplier (CompanyName, YFYE) VALUES ('宏达钢材',3000);
INSERT INTO tbSupplierAccount (SupplierID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YF-001', '采购收货', 2000, 1000, 0, 3000, m5 FROM d;
INSERT INTO tbSupplierAccount (SupplierID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YF-000', '上月收货', 1000, 1000, 0, 2000, p FROM d;
INSERT INTO tbBankAccount (AccountName, YuE, IsDeleted) VALUES ('工商银行',20000,0), ('现金',1500,0), ('旧账户',999,1);
INSERT INTO tbBankInOutAccount (BankAccountID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YH-001', '收到货款', 19000, 1000, 0, 20000, m5 FROM d;
INSERT INTO tbBankInOutAccount (BankAccountID, EmployeeID, BillCode, Description, PreviousPrice, InPrice, OutPrice, LastPrice, CreateDate) SELECT 1, 1, 'YH-000', '上月货款', 18000, 1000, 0, 19000, p FROM d;
INSERT INTO tbBillCGSHDetail (Price, CreateDate) SELECT 1000, m5 FROM d UNION ALL SELECT 400, p FROM d;
INSERT INTO tbBillCGTHDetail (Price, CreateDate) SELECT 100, m5 FROM d;
INSERT INTO tbBillXSFHDetail (Price, CreateDate) SELECT 2000, m5 FROM d UNION ALL SELECT 500, p FROM d;
INSERT INTO tbBillXSTHDetail (Price, CreateDate) SELECT 50, m5 FROM d;
INSERT INTO tbShouKuan (Price, CreateDate) SELECT 1500, m5 FROM d;
INSERT INTO tbFuKuan (Price, CreateDate) SELECT 800, m5 FROM d;
INSERT INTO tbZCCard (JingValue, IsRemoved) VALUES (10000,0), (3000,1);

INSERT INTO tbBillSCDD (BillCode, ZhiXingType, CustomerID, JHDate, CreateDate) SELECT 'DD-001', '按单生产', 1, m10, m2 FROM d;
INSERT INTO tbBillSCDD (BillCode, ZhiXingType, CustomerID, JHDate, CreateDate) SELECT 'DD-000', '按单生产', 1, m2, p FROM d;
INSERT INTO tbBillSCDDDetail (BillID, GoodsID, Quantity, ExecuteStatus) VALUES (1,1,20,'执行中'), (1,2,5,'已完成'), (2,3,1,'已完成');
INSERT INTO tbDepartment (TypeName) VALUES ('一车间');
INSERT INTO tbBillSCRW (BillCode, GoodsID, Quantity, DepartMentID, EmployeeID, JinDu, KGDate, YJWGDate, CreateDate) SELECT 'RW-001', 1, 100, 1, 1, '50%', m2, m10, m2 FROM d;
INSERT INTO tbBillSCRW (BillCode, GoodsID, Quantity, DepartMentID, EmployeeID, JinDu, KGDate, YJWGDate, CreateDate) SELECT 'RW-000', 3, 9, 1, 1, '100%', p, p, p FROM d;
INSERT INTO tbCRMContact (PName) VALUES ('刘经理');
INSERT INTO tbCRMChance (BillCode, ChanceDesc, FollowDays, Mabylu, Price, SaleStep, ChanceFrom, CustomerID, ContactID, CreateEmployee, CreateDate) SELECT 'XM-001', '厂房改造项目', 30, '80%', 50000, '方案', '老客户', 1, 1, '赵六', m5 FROM d;
INSERT INTO tbCRMChance (BillCode, ChanceDesc, FollowDays, Mabylu, Price, SaleStep, ChanceFrom, CustomerID, ContactID, CreateEmployee, CreateDate) SELECT 'XM-000', '上月项目', 10, '20%', 9000, '接触', '展会', 2, 1, '赵六', p FROM d;
