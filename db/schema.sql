-- The database of the back office (SQLite), made by start.sh when web/App_Data has none.
-- Money, odds and shares are DOUBLE (a bet's stake and odds refuse what is no number); times are
-- DATETIME stored as 'yyyy-MM-dd HH:mm:ss'.

CREATE TABLE v_ManageAdmin_login (
  AdminId TEXT PRIMARY KEY, Adminname TEXT, pwd TEXT, CoNo TEXT, class_id TEXT, flag TEXT DEFAULT '1',
  xynd DOUBLE DEFAULT 0, xyndyy DOUBLE DEFAULT 0, PercentNum DOUBLE DEFAULT 0, unpass INTEGER DEFAULT 0,
  AdminLevel INTEGER, AdminHelper INTEGER DEFAULT 0, ChipGo TEXT DEFAULT '0',
  ChipList TEXT DEFAULT '1', EditChip TEXT DEFAULT '0', SubShow TEXT DEFAULT '1');

CREATE TABLE tmWin (
  sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmDateNo INTEGER, CoNo TEXT, class_id TEXT,
  UserId TEXT, UserName TEXT, UserLevel INTEGER DEFAULT 0, userDate DATETIME, IpAddress TEXT DEFAULT '',
  tmnouser INTEGER DEFAULT 0, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT,
  tmno TEXT, tmnoMemo TEXT, tmnoValue TEXT, tmje DOUBLE CONSTRAINT tmje_number CHECK (typeof(tmje) IN ('integer', 'real')),
  TmTypePl DOUBLE CONSTRAINT TmTypePl_number CHECK (typeof(TmTypePl) IN ('integer', 'real')), RateMoney DOUBLE DEFAULT 1,
  TmTypeFs DOUBLE DEFAULT 0, TmTypeFsA DOUBLE DEFAULT 0, TmTypeFsB DOUBLE DEFAULT 0, TmTypeFsC DOUBLE DEFAULT 0, TmTypeFsD DOUBLE DEFAULT 0,
  PercentNumA DOUBLE DEFAULT 0, PercentNumB DOUBLE DEFAULT 0, PercentNumC DOUBLE DEFAULT 0, PercentNumD DOUBLE DEFAULT 0,
  AdminIdA TEXT DEFAULT '', AdminIdB TEXT DEFAULT '', AdminnameB TEXT DEFAULT '', AdminIdC TEXT DEFAULT '', AdminnameC TEXT DEFAULT '',
  AdminId TEXT DEFAULT '', Adminname TEXT DEFAULT '', tmwinje DOUBLE DEFAULT 0, manageover INTEGER DEFAULT 0,
  ManageDelete INTEGER DEFAULT 0, ChipSupplement INTEGER DEFAULT 0, ChipEdit INTEGER DEFAULT 0);

-- While a bet is open, tmwinje is what it would win: it follows an edit of the stake or the odds.
CREATE TRIGGER tmWin_possible_win AFTER UPDATE OF tmje, TmTypePl ON tmWin WHEN NEW.manageover = 0 BEGIN
  UPDATE tmWin SET tmwinje = NEW.tmje * NEW.TmTypePl - NEW.tmje WHERE sysid = NEW.sysid;
END;

CREATE VIEW v_tmWin AS SELECT * FROM tmWin;
-- A manager passing shares up: the tenths a level gives up go to the level above (B to A, C to B, D to C).
CREATE TRIGGER v_tmWin_update INSTEAD OF UPDATE ON v_tmWin BEGIN
  UPDATE tmWin SET PercentNumA = NEW.PercentNumA + OLD.PercentNumB - NEW.PercentNumB,
    PercentNumB = NEW.PercentNumB + OLD.PercentNumC - NEW.PercentNumC,
    PercentNumC = NEW.PercentNumC + OLD.PercentNumD - NEW.PercentNumD,
    PercentNumD = NEW.PercentNumD WHERE sysid = OLD.sysid;
END;

-- Every game's bets; only Mark Six (chiptype 0) here. The number is padded to sort as the bets.
CREATE VIEW v_zhwin AS SELECT 'TM-' || printf('%010d', sysid) AS SYSID, 0 AS chiptype, tmDateNo, CoNo, class_id, UserId, UserName,
  UserLevel, userDate, tmnouser, TmClassId, TmClassName, TmTypeId, TmTypeName, tmno, tmnoMemo, tmnoValue, tmje,
  TmTypePl, TmTypeFs, TmTypeFsA, TmTypeFsB, TmTypeFsC, TmTypeFsD, PercentNumA, PercentNumB, PercentNumC, PercentNumD,
  AdminIdA, AdminIdB, AdminIdC, AdminId, Adminname, tmwinje, manageover, ManageDelete, ChipSupplement FROM tmWin;

CREATE VIEW v_tmwinChipSum AS SELECT sysid, tmDateNo, CoNo, class_id, TmClassId, TmTypeId, tmNo, TmnoValue,
  ChipSupplement, tmje, TmTypePl, tmje * TmTypePl AS TmTypePlJe, tmje * TmTypeFsA / 100 AS TmFsJeA,
  PercentNumA AS PercentNum, tmje * PercentNumA / 10 AS PercentNumJe, tmje * PercentNumA / 10 AS PercentNumJeA
  FROM tmWin WHERE manageover = 0 AND ManageDelete = 0;

CREATE VIEW v_tmwinChipSum_SpuerA AS SELECT tmDateNo, CoNo, min(class_id) AS class_id, AdminIdA AS AdminId, TmClassId,
  TmClassName, TmTypeId, tmNo, PercentNumA AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl,
  sum(tmje * TmTypePl) AS TmTypePlje, sum(tmje * TmTypeFsA) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsA / 100) AS TmFsje,
  count(*) AS tmnoCount, sum(tmje * PercentNumA / 10) AS PercentNumJE
  FROM tmWin WHERE manageover = 0 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdA, TmClassId, TmClassName, TmTypeId, tmNo, PercentNumA;
CREATE VIEW V_ZhwinChipSum_SpuerA AS SELECT 0 AS chiptype, * FROM v_tmwinChipSum_SpuerA;
CREATE VIEW V_ZhWinManageSum_Tmno_SpuerA AS SELECT 0 AS chiptype, tmDateNo,
  (SELECT max(substr(p.userDate, 1, 10)) FROM tmWin p WHERE p.tmDateNo = tmWin.tmDateNo AND p.CoNo = tmWin.CoNo) AS tmDate,
  CoNo, min(class_id) AS class_id, AdminIdA AS AdminId, TmClassId, TmClassName, TmTypeId, TmTypeName,
  PercentNumA AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl, sum(tmwinje) AS Tmwinje,
  sum(tmje) AS Tmjesum, sum(tmje * TmTypeFsA) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsA / 100) AS TmFsje,
  count(*) AS tmNumber, sum(tmwinje * PercentNumA / 10) AS TmjePercent
  FROM tmWin WHERE manageover = 1 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdA, TmClassId, TmClassName, TmTypeId, TmTypeName, PercentNumA;

CREATE VIEW v_tmwinChipSum_SpuerB AS SELECT tmDateNo, CoNo, min(class_id) AS class_id, AdminIdB AS AdminId, TmClassId,
  TmClassName, TmTypeId, tmNo, PercentNumB AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl,
  sum(tmje * TmTypePl) AS TmTypePlje, sum(tmje * TmTypeFsB) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsB / 100) AS TmFsje,
  count(*) AS tmnoCount, sum(tmje * PercentNumB / 10) AS PercentNumJE
  FROM tmWin WHERE manageover = 0 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdB, TmClassId, TmClassName, TmTypeId, tmNo, PercentNumB;
CREATE VIEW V_ZhwinChipSum_SpuerB AS SELECT 0 AS chiptype, * FROM v_tmwinChipSum_SpuerB;
CREATE VIEW V_ZhWinManageSum_Tmno_SpuerB AS SELECT 0 AS chiptype, tmDateNo,
  (SELECT max(substr(p.userDate, 1, 10)) FROM tmWin p WHERE p.tmDateNo = tmWin.tmDateNo AND p.CoNo = tmWin.CoNo) AS tmDate,
  CoNo, min(class_id) AS class_id, AdminIdB AS AdminId, TmClassId, TmClassName, TmTypeId, TmTypeName,
  PercentNumB AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl, sum(tmwinje) AS Tmwinje,
  sum(tmje) AS Tmjesum, sum(tmje * TmTypeFsB) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsB / 100) AS TmFsje,
  count(*) AS tmNumber, sum(tmwinje * PercentNumB / 10) AS TmjePercent
  FROM tmWin WHERE manageover = 1 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdB, TmClassId, TmClassName, TmTypeId, TmTypeName, PercentNumB;

CREATE VIEW v_tmwinChipSum_SpuerC AS SELECT tmDateNo, CoNo, min(class_id) AS class_id, AdminIdC AS AdminId, TmClassId,
  TmClassName, TmTypeId, tmNo, PercentNumC AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl,
  sum(tmje * TmTypePl) AS TmTypePlje, sum(tmje * TmTypeFsC) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsC / 100) AS TmFsje,
  count(*) AS tmnoCount, sum(tmje * PercentNumC / 10) AS PercentNumJE
  FROM tmWin WHERE manageover = 0 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdC, TmClassId, TmClassName, TmTypeId, tmNo, PercentNumC;
CREATE VIEW V_ZhwinChipSum_SpuerC AS SELECT 0 AS chiptype, * FROM v_tmwinChipSum_SpuerC;
CREATE VIEW V_ZhWinManageSum_Tmno_SpuerC AS SELECT 0 AS chiptype, tmDateNo,
  (SELECT max(substr(p.userDate, 1, 10)) FROM tmWin p WHERE p.tmDateNo = tmWin.tmDateNo AND p.CoNo = tmWin.CoNo) AS tmDate,
  CoNo, min(class_id) AS class_id, AdminIdC AS AdminId, TmClassId, TmClassName, TmTypeId, TmTypeName,
  PercentNumC AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl, sum(tmwinje) AS Tmwinje,
  sum(tmje) AS Tmjesum, sum(tmje * TmTypeFsC) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsC / 100) AS TmFsje,
  count(*) AS tmNumber, sum(tmwinje * PercentNumC / 10) AS TmjePercent
  FROM tmWin WHERE manageover = 1 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminIdC, TmClassId, TmClassName, TmTypeId, TmTypeName, PercentNumC;

CREATE VIEW v_tmwinChipSum_SpuerD AS SELECT tmDateNo, CoNo, min(class_id) AS class_id, AdminId AS AdminId, TmClassId,
  TmClassName, TmTypeId, tmNo, PercentNumD AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl,
  sum(tmje * TmTypePl) AS TmTypePlje, sum(tmje * TmTypeFsD) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsD / 100) AS TmFsje,
  count(*) AS tmnoCount, sum(tmje * PercentNumD / 10) AS PercentNumJE
  FROM tmWin WHERE manageover = 0 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminId, TmClassId, TmClassName, TmTypeId, tmNo, PercentNumD;
CREATE VIEW V_ZhwinChipSum_SpuerD AS SELECT 0 AS chiptype, * FROM v_tmwinChipSum_SpuerD;
CREATE VIEW V_ZhWinManageSum_Tmno_SpuerD AS SELECT 0 AS chiptype, tmDateNo,
  (SELECT max(substr(p.userDate, 1, 10)) FROM tmWin p WHERE p.tmDateNo = tmWin.tmDateNo AND p.CoNo = tmWin.CoNo) AS tmDate,
  CoNo, min(class_id) AS class_id, AdminId AS AdminId, TmClassId, TmClassName, TmTypeId, TmTypeName,
  PercentNumD AS PercentNum, sum(tmje) AS tmje, sum(tmje * TmTypePl) / sum(tmje) AS TmTypePl, sum(tmwinje) AS Tmwinje,
  sum(tmje) AS Tmjesum, sum(tmje * TmTypeFsD) / sum(tmje) AS TmTypeFs, sum(tmje * TmTypeFsD / 100) AS TmFsje,
  count(*) AS tmNumber, sum(tmwinje * PercentNumD / 10) AS TmjePercent
  FROM tmWin WHERE manageover = 1 AND ManageDelete = 0
  GROUP BY tmDateNo, CoNo, AdminId, TmClassId, TmClassName, TmTypeId, TmTypeName, PercentNumD;

CREATE VIEW V_ZhWinSum_User AS SELECT 0 AS chiptype, CoNo, class_id, AdminId AS Adminid, Adminname, UserId, UserName AS username,
  1 AS tmnumber, tmje, tmje AS tmjesum, tmje * TmTypeFs / 100 AS tmfsje, tmwinje,
  tmwinje AS tmwinjeA, tmje * TmTypeFsA / 100 AS tmfsjeA, tmwinje * PercentNumA / 10 AS TmjePercentA, PercentNumA,
  tmwinje AS tmwinjeB, tmje * TmTypeFsB / 100 AS tmfsjeB, tmwinje * PercentNumB / 10 AS TmjePercentB, PercentNumB,
  tmwinje AS tmwinjeC, tmje * TmTypeFsC / 100 AS tmfsjeC, tmwinje * PercentNumC / 10 AS TmjePercentC, PercentNumC,
  tmwinje AS tmwinjeD, tmje * TmTypeFsD / 100 AS tmfsjeD, tmwinje * PercentNumD / 10 AS TmjePercentD, PercentNumD,
  sysid FROM tmWin WHERE manageover = 0 AND ManageDelete = 0;

CREATE VIEW v_ZhWinManageSum_user AS SELECT substr(userDate, 1, 10) AS tmDate, tmDateNo AS tmwinname, 0 AS chiptype, CoNo, class_id, AdminId AS Adminid, Adminname, UserId, UserName AS username,
  1 AS tmnumber, tmje, tmje AS tmjesum, tmje * TmTypeFs / 100 AS tmfsje, tmwinje,
  tmwinje AS tmwinjeA, tmje * TmTypeFsA / 100 AS tmfsjeA, tmwinje * PercentNumA / 10 AS TmjePercentA, PercentNumA,
  tmwinje AS tmwinjeB, tmje * TmTypeFsB / 100 AS tmfsjeB, tmwinje * PercentNumB / 10 AS TmjePercentB, PercentNumB,
  tmwinje AS tmwinjeC, tmje * TmTypeFsC / 100 AS tmfsjeC, tmwinje * PercentNumC / 10 AS TmjePercentC, PercentNumC,
  tmwinje AS tmwinjeD, tmje * TmTypeFsD / 100 AS tmfsjeD, tmwinje * PercentNumD / 10 AS TmjePercentD, PercentNumD,
  sysid FROM tmWin WHERE manageover = 1 AND ManageDelete = 0;

CREATE TABLE TmNoWin (
  sysid INTEGER PRIMARY KEY AUTOINCREMENT, CoNo TEXT, tmwinno INTEGER, tmwindate DATETIME, tmwinName TEXT,
  tmwinmemo TEXT DEFAULT '', tmManageMemo TEXT DEFAULT '', tmwinstart DATETIME, tmwinzmend DATETIME, tmwinend DATETIME,
  TmZma INTEGER DEFAULT 0, TmZmb INTEGER DEFAULT 0, TmZmc INTEGER DEFAULT 0, TmZmd INTEGER DEFAULT 0, TmZme INTEGER DEFAULT 0,
  TmZmf INTEGER DEFAULT 0, TmZm INTEGER DEFAULT 0, TmZmSum INTEGER DEFAULT 0, TmZmDa TEXT DEFAULT '0', TmZmXa TEXT DEFAULT '0',
  TmZmHeda TEXT DEFAULT '0', TmZmSumda TEXT DEFAULT '0', TmZmSumxa TEXT DEFAULT '0', TmDate DATETIME, Manageid TEXT DEFAULT '',
  ManageName TEXT DEFAULT '', ManageDate DATETIME, WinState INTEGER DEFAULT 0, AutoextClearZreo INTEGER DEFAULT 0,
  AutoextPlayWin INTEGER DEFAULT 0, UrlWinNoInfo TEXT DEFAULT '', DelayTime TEXT DEFAULT '0');
CREATE TABLE TmNoDate (
  SysId INTEGER PRIMARY KEY AUTOINCREMENT, CoNo TEXT, tmwinno INTEGER, tmwindate DATETIME, tmwinName TEXT,
  tmwinstart DATETIME, tmwinzmend DATETIME, tmwinend DATETIME, TmDate DATETIME, Manageid TEXT, ManageName TEXT,
  WinState INTEGER DEFAULT 0);
CREATE TABLE TmNoKJ (
  UserId INTEGER PRIMARY KEY AUTOINCREMENT, CONO TEXT, TmNo INTEGER, TmDate DATETIME, tmwinName TEXT,
  TmZma INTEGER, TmZmb INTEGER, TmZmc INTEGER, TmZmd INTEGER, TmZme INTEGER, TmZmf INTEGER, TmZm INTEGER,
  TmZmDa TEXT, TmZmXa TEXT, TmZmHeda TEXT, TmZmSumda TEXT, TmZmSumxa TEXT, TmZmSum INTEGER,
  ManageId TEXT, ManageName TEXT, ManageDate DATETIME);
CREATE TABLE tmWinManage (CoNo TEXT, Tmdateno INTEGER);
CREATE TABLE CoSystem (CoNo TEXT PRIMARY KEY, tmInMoney DOUBLE DEFAULT 0);
-- The supplement (buy-back) setting of a manager, class and game.
CREATE TABLE ChipSupplementSetup (CoNo TEXT, AdminId TEXT, TmClassId TEXT, GameType TEXT, MaxMoney DOUBLE DEFAULT 0);
CREATE TABLE TmType (
  sysid INTEGER PRIMARY KEY AUTOINCREMENT, CoNo TEXT, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT,
  TmTypeValue TEXT DEFAULT '', TmTypePl DOUBLE, TmTypePla DOUBLE, TmTypeStop INTEGER DEFAULT 0, tmTypeCaption TEXT DEFAULT '');
CREATE TABLE tmTypeSys (
  sysid INTEGER PRIMARY KEY AUTOINCREMENT, CoNo TEXT, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT,
  TmTypeValue TEXT DEFAULT '', TmTypePl DOUBLE, TmTypePla DOUBLE, TmTypeStop INTEGER DEFAULT 0, tmTypeCaption TEXT DEFAULT '');
CREATE TABLE tmCombo (Tmid INTEGER, TmCaption TEXT COLLATE NOCASE, TmCombo TEXT, TmNo TEXT, TmValue TEXT);
CREATE TABLE tmproperty (
  CoNo TEXT, Tmid TEXT, tmproperty TEXT, tmpropertyCaption TEXT, tmpropertyType TEXT, TmTianDi TEXT, TmQianHou TEXT,
  tmpropertyid TEXT, WX TEXT);

-- Company 123 with its administrator (sign in as admin / admin123) and current period.
INSERT INTO CoSystem (CoNo) VALUES ('123');
INSERT INTO v_ManageAdmin_login (AdminId, Adminname, pwd, CoNo, class_id, PercentNum, AdminLevel, ChipGo, EditChip)
  VALUES ('admin', 'Administrator', 'admin123', '123', '01', 10, 0, '1', '1');
INSERT INTO TmNoWin (CoNo, tmwinno, tmwindate, tmwinName, tmwinstart, tmwinzmend, tmwinend, TmDate, ManageDate)
  VALUES ('123', 26001, '2026-12-31 21:30:00', '26001', '2026-01-01 00:00:00', '2099-12-31 21:15:00', '2099-12-31 21:30:00',
  '2026-12-31 00:00:00', '2026-01-01 00:00:00');

INSERT INTO TmType (CoNo, TmClassId, TmClassName, TmTypeId, TmTypeName, TmTypeValue, TmTypePl, TmTypePla, tmTypeCaption) VALUES
  ('123', '01', '特码', '01', '特码', '', 41.5, 41.5, 'tm'),
  ('123', '41', '特码B', '4101', '特码B', '', 41.5, 41.5, 'tmb'),
  ('123', '02', '单双', '52', '单', '01.03.05.07.09.11.13.15.17.19.21.23.25.27.29.31.33.35.37.39.41.43.45.47.', 1.95, 1.95, ''),
  ('123', '02', '单双', '53', '双', '02.04.06.08.10.12.14.16.18.20.22.24.26.28.30.32.34.36.38.40.42.44.46.48.', 1.95, 1.95, ''),
  ('123', '03', '大小', '54', '大', '25.26.27.28.29.30.31.32.33.34.35.36.37.38.39.40.41.42.43.44.45.46.47.48.', 1.95, 1.95, ''),
  ('123', '03', '大小', '55', '小', '01.02.03.04.05.06.07.08.09.10.11.12.13.14.15.16.17.18.19.20.21.22.23.24.', 1.95, 1.95, ''),
  ('123', '04', '合数单双', '56', '合单', '01.03.05.07.09.10.12.14.16.18.21.23.25.27.29.30.32.34.36.38.41.43.45.47.', 1.95, 1.95, ''),
  ('123', '04', '合数单双', '57', '合双', '02.04.06.08.11.13.15.17.19.20.22.24.26.28.31.33.35.37.39.40.42.44.46.48.', 1.95, 1.95, ''),
  ('123', '14', '波色', '62', '红波', '01.02.07.08.12.13.18.19.23.24.29.30.34.35.40.45.46.', 2.8, 2.8, ''),
  ('123', '14', '波色', '63', '绿波', '05.06.11.16.17.21.22.27.28.32.33.38.39.43.44.49.', 2.8, 2.8, ''),
  ('123', '14', '波色', '64', '蓝波', '03.04.09.10.14.15.20.25.26.31.36.37.41.42.47.48.', 2.8, 2.8, ''),
  ('123', '21', '半波', '2101', '红单', '01.07.13.19.23.29.35.45.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2102', '红双', '02.08.12.18.24.30.34.40.46.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2103', '红大', '29.30.34.35.40.45.46.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2104', '红小', '01.02.07.08.12.13.18.19.23.24.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2105', '绿单', '05.11.17.21.27.33.39.43.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2106', '绿双', '06.16.22.28.32.38.44.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2107', '绿大', '27.28.32.33.38.39.43.44.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2108', '绿小', '05.06.11.16.17.21.22.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2109', '蓝单', '03.09.15.25.31.37.41.47.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2110', '蓝双', '04.10.14.20.26.36.42.48.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2111', '蓝大', '25.26.31.36.37.41.42.47.48.', 5.5, 5.5, ''),
  ('123', '21', '半波', '2112', '蓝小', '03.04.09.10.14.15.20.', 5.5, 5.5, ''),
  ('123', '22', '头数', '2201', '0头', '01.02.03.04.05.06.07.08.09.', 9, 9, ''),
  ('123', '22', '头数', '2202', '1头', '10.11.12.13.14.15.16.17.18.19.', 9, 9, ''),
  ('123', '22', '头数', '2203', '2头', '20.21.22.23.24.25.26.27.28.29.', 9, 9, ''),
  ('123', '22', '头数', '2204', '3头', '30.31.32.33.34.35.36.37.38.39.', 9, 9, ''),
  ('123', '22', '头数', '2205', '4头', '40.41.42.43.44.45.46.47.48.49.', 9, 9, ''),
  ('123', '23', '尾数', '2301', '1尾', '01.11.21.31.41.', 9, 9, ''),
  ('123', '23', '尾数', '2302', '2尾', '02.12.22.32.42.', 9, 9, ''),
  ('123', '23', '尾数', '2303', '3尾', '03.13.23.33.43.', 9, 9, ''),
  ('123', '23', '尾数', '2304', '4尾', '04.14.24.34.44.', 9, 9, ''),
  ('123', '23', '尾数', '2305', '5尾', '05.15.25.35.45.', 9, 9, ''),
  ('123', '23', '尾数', '2306', '6尾', '06.16.26.36.46.', 9, 9, ''),
  ('123', '23', '尾数', '2307', '7尾', '07.17.27.37.47.', 9, 9, ''),
  ('123', '23', '尾数', '2308', '8尾', '08.18.28.38.48.', 9, 9, ''),
  ('123', '23', '尾数', '2309', '9尾', '09.19.29.39.49.', 9, 9, ''),
  ('123', '23', '尾数', '2310', '0尾', '10.20.30.40.', 9, 9, ''),
  ('123', '15', '生肖', '1501', '鼠', '07.19.31.43.', 11, 11, 'sx121'),
  ('123', '15', '生肖', '1502', '牛', '06.18.30.42.', 11, 11, 'sx122'),
  ('123', '15', '生肖', '1503', '虎', '05.17.29.41.', 11, 11, 'sx123'),
  ('123', '15', '生肖', '1504', '兔', '04.16.28.40.', 11, 11, 'sx124'),
  ('123', '15', '生肖', '1505', '龙', '03.15.27.39.', 11, 11, 'sx125'),
  ('123', '15', '生肖', '1506', '蛇', '02.14.26.38.', 11, 11, 'sx126'),
  ('123', '15', '生肖', '1507', '马', '01.13.25.37.49.', 11, 11, 'sx127'),
  ('123', '15', '生肖', '1508', '羊', '12.24.36.48.', 11, 11, 'sx128'),
  ('123', '15', '生肖', '1509', '猴', '11.23.35.47.', 11, 11, 'sx129'),
  ('123', '15', '生肖', '1510', '鸡', '10.22.34.46.', 11, 11, 'sx1210'),
  ('123', '15', '生肖', '1511', '狗', '09.21.33.45.', 11, 11, 'sx1211'),
  ('123', '15', '生肖', '1512', '猪', '08.20.32.44.', 11, 11, 'sx1212'),
  ('123', '36', '五行', '3601', '金', '01.02.11.12.21.22.31.32.41.42.', 4.5, 4.5, 'wx1'),
  ('123', '36', '五行', '3602', '木', '03.04.13.14.23.24.33.34.43.44.', 4.5, 4.5, 'wx2'),
  ('123', '36', '五行', '3603', '水', '05.06.15.16.25.26.35.36.45.46.', 4.5, 4.5, 'wx3'),
  ('123', '36', '五行', '3604', '火', '07.08.17.18.27.28.37.38.47.48.', 4.5, 4.5, 'wx4'),
  ('123', '36', '五行', '3605', '土', '09.10.19.20.29.30.39.40.49.', 4.5, 4.5, 'wx5'),
  ('123', '20', '六肖', '551', '六肖中', '', 1.9, 1.9, ''),
  ('123', '20', '六肖', '552', '六肖不中', '', 1.9, 1.9, '');
-- The system's copy of the bet types starts as the company's.
INSERT INTO tmTypeSys (CoNo, TmClassId, TmClassName, TmTypeId, TmTypeName, TmTypeValue, TmTypePl, TmTypePla, tmTypeCaption)
  SELECT CoNo, TmClassId, TmClassName, TmTypeId, TmTypeName, TmTypeValue, TmTypePl, TmTypePla, tmTypeCaption FROM TmType ORDER BY sysid;
INSERT INTO tmCombo (Tmid, TmCaption, TmCombo, TmNo, TmValue) VALUES
  (1, 'tmproperty', '鼠', '07.19.31.43.', '鼠'),
  (2, 'tmproperty', '牛', '06.18.30.42.', '牛'),
  (3, 'tmproperty', '虎', '05.17.29.41.', '虎'),
  (4, 'tmproperty', '兔', '04.16.28.40.', '兔'),
  (5, 'tmproperty', '龙', '03.15.27.39.', '龙'),
  (6, 'tmproperty', '蛇', '02.14.26.38.', '蛇'),
  (7, 'tmproperty', '马', '01.13.25.37.49.', '马'),
  (8, 'tmproperty', '羊', '12.24.36.48.', '羊'),
  (9, 'tmproperty', '猴', '11.23.35.47.', '猴'),
  (10, 'tmproperty', '鸡', '10.22.34.46.', '鸡'),
  (11, 'tmproperty', '狗', '09.21.33.45.', '狗'),
  (12, 'tmproperty', '猪', '08.20.32.44.', '猪'),
  (13, 'tmpropertytype', '家禽', '01.06.08.09.10.12.13.18.20.21.22.24.25.30.32.33.34.36.37.42.44.45.46.48.49.', 'jq'),
  (14, 'tmpropertytype', '野兽', '02.03.04.05.07.11.14.15.16.17.19.23.26.27.28.29.31.35.38.39.40.41.43.47.', 'ys'),
  (15, 'TmQianHou', '前肖', '02.03.04.05.06.07.14.15.16.17.18.19.26.27.28.29.30.31.38.39.40.41.42.43.', 'qx'),
  (16, 'TmQianHou', '后肖', '01.08.09.10.11.12.13.20.21.22.23.24.25.32.33.34.35.36.37.44.45.46.47.48.49.', 'hx'),
  (32, 'WX', '金', '01.02.11.12.21.22.31.32.41.42.', '金'),
  (33, 'WX', '木', '03.04.13.14.23.24.33.34.43.44.', '木'),
  (34, 'WX', '水', '05.06.15.16.25.26.35.36.45.46.', '水'),
  (35, 'WX', '火', '07.08.17.18.27.28.37.38.47.48.', '火'),
  (36, 'WX', '土', '09.10.19.20.29.30.39.40.49.', '土'),
  (37, 'tmproperty_td', '天肖', '01.03.04.06.08.11.13.15.16.18.20.23.25.27.28.30.32.35.37.39.40.42.44.47.49.', 'td_t'),
  (38, 'tmproperty_td', '地肖', '02.05.07.09.10.12.14.17.19.21.22.24.26.29.31.33.34.36.38.41.43.45.46.48.', 'td_d');
INSERT INTO tmproperty (CoNo, Tmid, tmproperty, tmpropertyCaption, tmpropertyType, TmTianDi, TmQianHou, tmpropertyid, WX) VALUES
  ('123', '01', 'x-ma', '马', 'jq', 'td_t', 'hx', '7', 'wx_j'),
  ('123', '02', 'x-se', '蛇', 'ys', 'td_d', 'qx', '6', 'wx_j'),
  ('123', '03', 'x-long', '龙', 'ys', 'td_t', 'qx', '5', 'wx_m'),
  ('123', '04', 'x-tu', '兔', 'ys', 'td_t', 'qx', '4', 'wx_m'),
  ('123', '05', 'x-hu', '虎', 'ys', 'td_d', 'qx', '3', 'wx_s'),
  ('123', '06', 'x-niu', '牛', 'jq', 'td_t', 'qx', '2', 'wx_s'),
  ('123', '07', 'x-su', '鼠', 'ys', 'td_d', 'qx', '1', 'wx_h'),
  ('123', '08', 'x-zu', '猪', 'jq', 'td_t', 'hx', '12', 'wx_h'),
  ('123', '09', 'x-guo', '狗', 'jq', 'td_d', 'hx', '11', 'wx_t'),
  ('123', '10', 'x-ji', '鸡', 'jq', 'td_d', 'hx', '10', 'wx_t'),
  ('123', '11', 'x-huo', '猴', 'ys', 'td_t', 'hx', '9', 'wx_j'),
  ('123', '12', 'x-yang', '羊', 'jq', 'td_d', 'hx', '8', 'wx_j'),
  ('123', '13', 'x-ma', '马', 'jq', 'td_t', 'hx', '7', 'wx_m'),
  ('123', '14', 'x-se', '蛇', 'ys', 'td_d', 'qx', '6', 'wx_m'),
  ('123', '15', 'x-long', '龙', 'ys', 'td_t', 'qx', '5', 'wx_s'),
  ('123', '16', 'x-tu', '兔', 'ys', 'td_t', 'qx', '4', 'wx_s'),
  ('123', '17', 'x-hu', '虎', 'ys', 'td_d', 'qx', '3', 'wx_h'),
  ('123', '18', 'x-niu', '牛', 'jq', 'td_t', 'qx', '2', 'wx_h'),
  ('123', '19', 'x-su', '鼠', 'ys', 'td_d', 'qx', '1', 'wx_t'),
  ('123', '20', 'x-zu', '猪', 'jq', 'td_t', 'hx', '12', 'wx_t'),
  ('123', '21', 'x-guo', '狗', 'jq', 'td_d', 'hx', '11', 'wx_j'),
  ('123', '22', 'x-ji', '鸡', 'jq', 'td_d', 'hx', '10', 'wx_j'),
  ('123', '23', 'x-huo', '猴', 'ys', 'td_t', 'hx', '9', 'wx_m'),
  ('123', '24', 'x-yang', '羊', 'jq', 'td_d', 'hx', '8', 'wx_m'),
  ('123', '25', 'x-ma', '马', 'jq', 'td_t', 'hx', '7', 'wx_s'),
  ('123', '26', 'x-se', '蛇', 'ys', 'td_d', 'qx', '6', 'wx_s'),
  ('123', '27', 'x-long', '龙', 'ys', 'td_t', 'qx', '5', 'wx_h'),
  ('123', '28', 'x-tu', '兔', 'ys', 'td_t', 'qx', '4', 'wx_h'),
  ('123', '29', 'x-hu', '虎', 'ys', 'td_d', 'qx', '3', 'wx_t'),
  ('123', '30', 'x-niu', '牛', 'jq', 'td_t', 'qx', '2', 'wx_t'),
  ('123', '31', 'x-su', '鼠', 'ys', 'td_d', 'qx', '1', 'wx_j'),
  ('123', '32', 'x-zu', '猪', 'jq', 'td_t', 'hx', '12', 'wx_j'),
  ('123', '33', 'x-guo', '狗', 'jq', 'td_d', 'hx', '11', 'wx_m'),
  ('123', '34', 'x-ji', '鸡', 'jq', 'td_d', 'hx', '10', 'wx_m'),
  ('123', '35', 'x-huo', '猴', 'ys', 'td_t', 'hx', '9', 'wx_s'),
  ('123', '36', 'x-yang', '羊', 'jq', 'td_d', 'hx', '8', 'wx_s'),
  ('123', '37', 'x-ma', '马', 'jq', 'td_t', 'hx', '7', 'wx_h'),
  ('123', '38', 'x-se', '蛇', 'ys', 'td_d', 'qx', '6', 'wx_h'),
  ('123', '39', 'x-long', '龙', 'ys', 'td_t', 'qx', '5', 'wx_t'),
  ('123', '40', 'x-tu', '兔', 'ys', 'td_t', 'qx', '4', 'wx_t'),
  ('123', '41', 'x-hu', '虎', 'ys', 'td_d', 'qx', '3', 'wx_j'),
  ('123', '42', 'x-niu', '牛', 'jq', 'td_t', 'qx', '2', 'wx_j'),
  ('123', '43', 'x-su', '鼠', 'ys', 'td_d', 'qx', '1', 'wx_m'),
  ('123', '44', 'x-zu', '猪', 'jq', 'td_t', 'hx', '12', 'wx_m'),
  ('123', '45', 'x-guo', '狗', 'jq', 'td_d', 'hx', '11', 'wx_s'),
  ('123', '46', 'x-ji', '鸡', 'jq', 'td_d', 'hx', '10', 'wx_s'),
  ('123', '47', 'x-huo', '猴', 'ys', 'td_t', 'hx', '9', 'wx_h'),
  ('123', '48', 'x-yang', '羊', 'jq', 'td_d', 'hx', '8', 'wx_h'),
  ('123', '49', 'x-ma', '马', 'jq', 'td_t', 'hx', '7', 'wx_t');
