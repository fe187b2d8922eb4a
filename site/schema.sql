-- The database of UID02180A "Scheduled task request" and of the framework under it (SQLite).
-- serve creates site/App_Data/ixlelin.db from this file when it is missing; the tests make a fresh one from it.

CREATE TABLE ZNREQTBM (REQ_CODE TEXT PRIMARY KEY, UID_CODE TEXT, REQ_NAME01 TEXT, REQ_NAME02 TEXT, REQ_URL TEXT, REQ_OPT TEXT,
  START_DATE TEXT, START_TIME TEXT, TASK_REQ_DATE TEXT, TASK_REQ_TIME TEXT, START_CLASS TEXT, START_OPT13 INTEGER,
  START_OPT01 INTEGER, START_OPT02 INTEGER, START_OPT03 INTEGER, START_OPT04 INTEGER, START_OPT05 INTEGER, START_OPT06 INTEGER,
  START_OPT07 INTEGER, START_OPT08 INTEGER, START_OPT09 INTEGER, START_OPT10 INTEGER, START_OPT11 INTEGER, START_OPT12 INTEGER,
  START_OPT15 TEXT, REQ_RMKS TEXT, START_BIT INTEGER, REQ_STATUS TEXT, REQ_USER TEXT,
  ZADD_DATE TEXT, ZADD_USER TEXT, ZCHG_DATE TEXT, ZCHG_USER TEXT, ZSECURITY_CODE1 TEXT, ZSECURITY_CODE2 TEXT, ZSECURITY_CODE3 TEXT,
  ZSECURITY_CODE4 TEXT, ZSECURITY_CODE5 TEXT, ZSECURITY_CODE6 TEXT, ZSECURITY_RIGHT INTEGER);
-- programs, users, signed-on blocks
CREATE TABLE ZUPRGHDM (UID_CODE TEXT PRIMARY KEY, UID_NAME01 TEXT);
CREATE TABLE ZNUSERTM (LOGON_ID TEXT PRIMARY KEY, USER_NAME01 TEXT);
CREATE TABLE ZZLIVEBM (ZZLiveBlock TEXT PRIMARY KEY, LOGON_ID TEXT, LOGON_LANG TEXT);
-- rights on screens, data rights on tables, defaults, settings (LOGON_ID '' for all users), document numbers
CREATE TABLE ZZRIGHTM (UID_CODE TEXT, LOGON_ID TEXT, RIGHT_CODE TEXT, PRIMARY KEY (UID_CODE, LOGON_ID, RIGHT_CODE));
CREATE TABLE ZZDATARM (LOGON_ID TEXT, TABLE_NAME TEXT, SECURITY_CODE1 TEXT, SECURITY_CODE2 TEXT, SECURITY_CODE3 TEXT,
  SECURITY_CODE4 TEXT, SECURITY_CODE5 TEXT, SECURITY_CODE6 TEXT, SECURITY_RIGHT INTEGER, PRIMARY KEY (LOGON_ID, TABLE_NAME));
CREATE TABLE ZZDEFLTM (UID_CODE TEXT, COLUMN_NAME TEXT, DEFAULT_VALUE TEXT, PRIMARY KEY (UID_CODE, COLUMN_NAME));
CREATE TABLE ZZSETTGM (LOGON_ID TEXT, SET_CODE TEXT, SET_VALUE TEXT, PRIMARY KEY (LOGON_ID, SET_CODE));
CREATE TABLE ZZHDKEYM (PREFIX_CODE TEXT PRIMARY KEY, DT_PREFIX TEXT, LAST_NO INTEGER);
-- query definitions, captions (UID_CODE '' for all screens), options, toolbar buttons, dependencies, custom fields
CREATE TABLE ZZUSQLTM (USQL_CODE TEXT, ORDINAL INTEGER, TABLE_NAME TEXT, COLUMN_NAME TEXT, PRIMARY KEY (USQL_CODE, ORDINAL));
CREATE TABLE ZZCAPTNM (UID_CODE TEXT, LABEL_ID TEXT, CAPTION TEXT, PRIMARY KEY (UID_CODE, LABEL_ID));
CREATE TABLE ZZOPTNM (OPT_CODE TEXT, ORDINAL INTEGER, OPT_VALUE TEXT, OPT_CAPTION TEXT, PRIMARY KEY (OPT_CODE, ORDINAL));
CREATE TABLE ZZBTNSM (BTNS_CODE TEXT, ORDINAL INTEGER, BTN_CLASS_CODE TEXT, LABEL_ID TEXT, EVENT_ARGS TEXT, EVENT_STATUS TEXT,
  PRIMARY KEY (BTNS_CODE, ORDINAL));
CREATE TABLE ZZDEPNDM (UID_CODE TEXT, FIELD_NAME TEXT, PRIMARY KEY (UID_CODE, FIELD_NAME));
CREATE TABLE ZZCDFM (UID_CODE TEXT, CDF_CODE TEXT, CDF_TP_CODE TEXT, CDF_NAME01 TEXT, LABEL_ID TEXT, CDF_LENGTH INTEGER,
  DECIMAL_POINT INTEGER, STATUS_CODE TEXT, COLUMN_NULLABLE TEXT, ORDINAL INTEGER, PRIMARY KEY (UID_CODE, CDF_CODE));

INSERT INTO ZUPRGHDM VALUES ('UID02180A', 'Scheduled task request');
INSERT INTO ZNUSERTM VALUES ('ADMIN', 'Administrator'), ('GUEST', 'Guest');
INSERT INTO ZZLIVEBM VALUES ('ADMIN', 'ADMIN', 'en'), ('GUEST', 'GUEST', 'en');
INSERT INTO ZZRIGHTM VALUES ('UID02180A', 'ADMIN', 'ACCESS'), ('UID02180A', 'ADMIN', 'ADDNEW'), ('UID02180A', 'ADMIN', 'UPDATE'),
  ('UID02180A', 'ADMIN', 'DELETE'), ('UID02180A', 'ADMIN', 'SECURITY_CODE'), ('UID02180A', 'GUEST', 'ACCESS');
INSERT INTO ZZDATARM VALUES ('ADMIN', 'ZNREQTBM', 'HQ', 'ADMIN', 'HQ', 'ADMIN', '', '', 50), ('GUEST', 'ZNREQTBM', 'HQ', 'GUEST', '', '', '', '', 50);
INSERT INTO ZZSETTGM VALUES ('', 'ZZOrderByAsc', 'YES'), ('', 'ZZLOOKUP_ANY_COLUMN', 'YES');
INSERT INTO ZZHDKEYM VALUES ('UID02180A', 'RQ', 3);
INSERT INTO ZZDEFLTM VALUES ('UID02180A', 'START_CLASS', 'W'), ('UID02180A', 'REQ_STATUS', 'N');
INSERT INTO ZNREQTBM (REQ_CODE, UID_CODE, REQ_NAME01, REQ_NAME02, START_TIME, START_CLASS, START_OPT13, START_OPT01, START_OPT02, START_OPT03,
  START_OPT04, START_OPT05, START_OPT06, START_OPT07, START_OPT08, START_OPT09, START_OPT10, START_OPT11, START_OPT12, START_BIT, REQ_STATUS,
  REQ_USER, ZADD_DATE, ZADD_USER, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES
  ('RQ0000000001', 'UID02180A', 'Nightly backup', 'Backup of the day', '02:00', 'W', 0, 1,1,1,1,1,0,0,0,0,0,0,0, 1, 'N', 'ADMIN', '2026-01-05 08:00:00', 'ADMIN', 'HQ', 50),
  ('RQ0000000002', 'UID02180A', 'Month closing', 'Closing of the ledger', '23:30', 'M', 28, 1,1,1,1,1,1,1,1,1,1,1,1, 1, 'N', 'ADMIN', '2026-01-05 08:05:00', 'ADMIN', 'HQ', 50),
  ('RQ0000000003', 'UID02180A', 'Report mail', 'Sales report by mail', '07:15', 'N', 0, 0,0,0,0,0,0,0,0,0,0,0,0, 0, 'N', 'GUEST', '2026-01-05 08:10:00', 'ADMIN', 'HQ', 50);
INSERT INTO ZZUSQLTM VALUES ('QID02180A', 1, 'ZNREQTBM', 'REQ_CODE'), ('QID02180A', 2, 'ZNREQTBM', 'UID_CODE'), ('QID02180A', 3, 'ZNREQTBM', 'REQ_NAME01'), ('QID02180A', 4, 'ZNREQTBM', 'REQ_NAME02'),
  ('QID02180A', 5, 'ZNREQTBM', 'REQ_URL'), ('QID02180A', 6, 'ZNREQTBM', 'REQ_OPT'), ('QID02180A', 7, 'ZNREQTBM', 'START_TIME'), ('QID02180A', 8, 'ZNREQTBM', 'TASK_REQ_TIME'),
  ('QID02180A', 9, 'ZNREQTBM', 'START_CLASS'), ('QID02180A', 10, 'ZNREQTBM', 'START_OPT15'), ('QID02180A', 11, 'ZNREQTBM', 'REQ_RMKS'), ('QID02180A', 12, 'ZNREQTBM', 'REQ_STATUS'), ('QID02180A', 13, 'ZNREQTBM', 'REQ_USER');
INSERT INTO ZZOPTNM VALUES ('OPT_START_CLASS', 1, 'W', 'Weekly'), ('OPT_START_CLASS', 2, 'M', 'Monthly'), ('OPT_START_CLASS', 3, 'N', 'Once'),
  ('OPT_START_CLASS', 4, 'E', 'Expression'), ('OPT_REQ_STATUS', 1, 'N', 'Waiting'), ('OPT_REQ_STATUS', 2, 'R', 'Running'), ('OPT_REQ_STATUS', 3, 'F', 'Finished');
INSERT INTO ZZBTNSM VALUES ('BASIC', 1, 'BASIC', 'btn_New', 'DEFAULT', 'ADDNEW'), ('BASIC', 2, 'BASIC', 'btn_Edit', '', 'UPDATE'),
  ('BASIC', 3, 'BASIC', 'btn_Save', 'SAVE', 'VIEW'), ('BASIC', 4, 'BASIC', 'btn_Delete', 'DELETE', 'VIEW'), ('BASIC', 5, 'BASIC', 'btn_Cancel', 'CANCEL', 'VIEW'),
  ('BASIC', 6, 'BASIC', 'btn_First', 'FIRST', 'VIEW'), ('BASIC', 7, 'BASIC', 'btn_Prev', 'PREV', 'VIEW'), ('BASIC', 8, 'BASIC', 'btn_Next', 'NEXT', 'VIEW'),
  ('BASIC', 9, 'BASIC', 'btn_Last', 'LAST', 'VIEW');
INSERT INTO ZZDEPNDM VALUES ('UID02180A', 'Txt_ZNREQTBM_START_CLASS');
INSERT INTO ZZCAPTNM VALUES
  ('UID02180A', 'lbl_UID02180A', 'Scheduled task request'),
  ('UID02180A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
  ('UID02180A', 'lbl_REQ_CODE', 'Request No.'),
  ('UID02180A', 'lbl_UID_CODE', 'Program'),
  ('UID02180A', 'lbl_REQ_NAME01', 'Request name'),
  ('UID02180A', 'lbl_REQ_NAME02', 'Request name 2'),
  ('UID02180A', 'lbl_REQ_URL', 'Request URL'),
  ('UID02180A', 'lbl_REQ_OPT', 'Request options'),
  ('UID02180A', 'lbl_START_DATE', 'Start date'),
  ('UID02180A', 'lbl_START_TIME', 'Start time'),
  ('UID02180A', 'lbl_TASK_REQ_DATE', 'Task request date'),
  ('UID02180A', 'lbl_TASK_REQ_TIME', 'Task request time'),
  ('UID02180A', 'lbl_START_CLASS', 'Start class'),
  ('UID02180A', 'lbl_START_OPT13', 'Day of month'),
  ('UID02180A', 'lbl_START_OPT01', 'Mon / Jan'),
  ('UID02180A', 'lbl_START_OPT02', 'Tue / Feb'),
  ('UID02180A', 'lbl_START_OPT03', 'Wed / Mar'),
  ('UID02180A', 'lbl_START_OPT04', 'Thu / Apr'),
  ('UID02180A', 'lbl_START_OPT05', 'Fri / May'),
  ('UID02180A', 'lbl_START_OPT06', 'Sat / Jun'),
  ('UID02180A', 'lbl_START_OPT07', 'Sun / Jul'),
  ('UID02180A', 'lbl_START_OPT08', 'Aug'),
  ('UID02180A', 'lbl_START_OPT09', 'Sep'),
  ('UID02180A', 'lbl_START_OPT10', 'Oct'),
  ('UID02180A', 'lbl_START_OPT11', 'Nov'),
  ('UID02180A', 'lbl_START_OPT12', 'Dec'),
  ('UID02180A', 'lbl_START_OPT15', 'Start options 15'),
  ('UID02180A', 'lbl_REQ_RMKS', 'Remarks'),
  ('UID02180A', 'lbl_START_BIT', 'Started'),
  ('UID02180A', 'lbl_REQ_STATUS', 'Status'),
  ('UID02180A', 'lbl_REQ_USER', 'Requested by'),
  ('UID02180A', 'lbl_USECURITY_CODE1', 'Department'),
  ('UID02180A', 'lbl_USECURITY_CODE2', 'Role'),
  ('UID02180A', 'lbl_USECURITY_CODE3', 'Authorized unit'),
  ('UID02180A', 'lbl_USECURITY_CODE4', 'User'),
  ('UID02180A', 'lbl_USECURITY_CODE5', 'Deputy'),
  ('UID02180A', 'lbl_USECURITY_CODE6', 'Other holder'),
  ('UID02180A', 'lbl_USECURITY_RIGHT', 'Security right'),
  ('UID02180A', 'lbl_USTAGE_CODE', 'Stage'),
  ('UID02180A', 'lbl_UZADD_DATE', 'Added on'),
  ('UID02180A', 'lbl_UZADD_USER', 'Added by'),
  ('UID02180A', 'lbl_UZCHG_DATE', 'Changed on'),
  ('UID02180A', 'lbl_UZCHG_USER', 'Changed by'),
  ('UID02180A', 'lbl_UXDIR_CODE', 'Files folder'),
  ('UID02180A', 'lbl_XUID_CODE', 'Screen'),
  ('UID02180A', 'lbl_Mon', 'Mon'),
  ('UID02180A', 'lbl_Tue', 'Tue'),
  ('UID02180A', 'lbl_Wed', 'Wed'),
  ('UID02180A', 'lbl_Thu', 'Thu'),
  ('UID02180A', 'lbl_Fri', 'Fri'),
  ('UID02180A', 'lbl_Sat', 'Sat'),
  ('UID02180A', 'lbl_Sun', 'Sun'),
  ('UID02180A', 'lbl_Jan', 'Jan'),
  ('UID02180A', 'lbl_Feb', 'Feb'),
  ('UID02180A', 'lbl_Mar', 'Mar'),
  ('UID02180A', 'lbl_Apr', 'Apr'),
  ('UID02180A', 'lbl_May', 'May'),
  ('UID02180A', 'lbl_Jun', 'Jun'),
  ('UID02180A', 'lbl_Jul', 'Jul'),
  ('UID02180A', 'lbl_Aug', 'Aug'),
  ('UID02180A', 'lbl_Sep', 'Sep'),
  ('UID02180A', 'lbl_Oct', 'Oct'),
  ('UID02180A', 'lbl_Nov', 'Nov'),
  ('UID02180A', 'lbl_Dec', 'Dec'),
  ('UID02180A', 'lbl_Day', 'Day of month'),
  ('UID02180A', 'lbl_Expression', 'Expression'),
  ('UID02180A', 'lbl_DayOfMonth', 'Day of month'),
  ('', 'lbl_Date_Column_Title', 'yyyy-mm-dd'),
  ('', 'btn_New', 'New'),
  ('', 'btn_Edit', 'Edit'),
  ('', 'btn_Save', 'Save'),
  ('', 'btn_Delete', 'Delete'),
  ('', 'btn_Cancel', 'Cancel'),
  ('', 'btn_First', 'First'),
  ('', 'btn_Prev', 'Prev'),
  ('', 'btn_Next', 'Next'),
  ('', 'btn_Last', 'Last'),
  ('', 'btn_Lookup', 'Look up'),
  ('', 'DataBOF', 'Already at the first record'),
  ('', 'DataEOF', 'Already at the last record'),
  ('', 'DataBlank', 'No records'),
  ('', 'DataNotFd', 'Not found'),
  ('', 'DataMiss', 'Missing'),
  ('', 'DataExist', 'Already exists'),
  ('', 'Invalid', 'Invalid'),
  ('', 'NotAccessRight', 'No right to view'),
  ('', 'NotAddnewRight', 'No right to add'),
  ('', 'NotUpdateRight', 'No right to update'),
  ('', 'NotDeleteRight', 'No right to delete');
