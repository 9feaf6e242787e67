-- BelviTor DMSDATA base data (bg), Firebird 3. Run after dmsdata_create_db.sql by DbAdminUtils.RunDataPopulationScripts,
-- which then adds Version(vID=1) and SHAREDSETTINGS(ssID=1, 'dbLanguage'): do not use those ids here.
--
-- Initial login: user "admin", password "admin" (change it after the first login).
-- USERS.usPassword holds the password hash: Base64 of the SHA-1 of the UTF-8 bytes of the password
-- (LoginDialog.HashPassword), e.g. "admin" -> 0DPiKuNIrrVmD8IUCuw1hQxNqZc= ; the login compares that hash of the
-- typed password with UsersGroupsDAO.GetUserPassHash(user name) (the name is matched case-insensitively).
-- The administrator and the group "Администратори" hold every PermissionTypes bit (0x3FFFFF = 4194303).

-- groups, users
INSERT INTO GROUPS (grID, grValid, grGroup, grPermissions, grAdded, grAddedBy) VALUES (1, 1, 'Администратори', 4194303, CURRENT_TIMESTAMP, 1);
INSERT INTO USERS (usID, usValid, usUsername, usPassword, usPermissions, usFirstName, usLastName, usCoID, usAllowAlerts, usAdded, usAddedBy) VALUES (1, 1, 'admin', '0DPiKuNIrrVmD8IUCuw1hQxNqZc=', 4194303, 'Администратор', 'BelviTor', 2, 1, CURRENT_TIMESTAMP, 1);
INSERT INTO USERTOGROUPS (ugID, ugValid, ugUsID, ugGrID, ugAdded, ugAddedBy) VALUES (1, 1, 1, 1, CURRENT_TIMESTAMP, 1);

-- process statuses: psState 1 not started (default), 2 started, 3 finished, 4 paused (ProcStatusState)
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (1, 1, 'Нов', 1, 1, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (2, 1, 'Започнат', 2, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (3, 1, 'Приключен', 3, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (4, 1, 'Спрян', 4, 0, CURRENT_TIMESTAMP, 1);

-- custom data types: cdtID = (int)BaseDataType + 1 (CacheDAO.GetCustomDataType(BaseDataType)); generic types CDGenTypes
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (1, 1, 'Текст', 't', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (2, 1, 'Число', 'n', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (3, 1, 'Валута', 'n', 'C', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (4, 1, 'Количество', 'n', 'F', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (5, 1, 'Процент', 'n', 'P', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (6, 1, 'Дата', 'd', 'd', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (7, 1, 'Дата и час', 'd', 'g', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (8, 1, 'Час', 'd', 't', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (9, 1, 'Да/Не', 'b', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (10, 1, 'Списък', 'l', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (11, 1, 'Таблица', 'a', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (12, 1, 'Избор', 'e', NULL, CURRENT_TIMESTAMP, 1);

-- contact types: 1, 2 are parents (companies, organizations; DmsDataSQL.sqlGetOwnCompanyContact), 3 persons
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (1, 1, 'Фирма', 1, CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (2, 1, 'Организация', 1, CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (3, 1, 'Лице', 0, CURRENT_TIMESTAMP, 1);

-- contact categories: 1 is the default one, 5 is the own company (DmsDataSQL.sqlGetOwnCompanyContact)
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (1, 1, 'Клиенти', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (2, 1, 'Доставчици', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (3, 1, 'Партньори', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (4, 1, 'Други', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (5, 1, 'Собствена фирма', CURRENT_TIMESTAMP, 1);

-- the own company (contact 1) and the administrator's contact (2, USERS.usCoID): a person of the own company
INSERT INTO CONTACTS (coID, coValid, coCtID, coCcID, coCompanyName, coAdded, coAddedBy) VALUES (1, 1, 1, 5, 'Собствена фирма', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTS (coID, coValid, coCtID, coCcID, coCoID, coCompanyName, coFirstName, coLastName, coAdded, coAddedBy) VALUES (2, 1, 3, 5, 1, 'Собствена фирма', 'Администратор', 'BelviTor', CURRENT_TIMESTAMP, 1);

-- document categories with the file extensions they take ("*.ext|*.ext")
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (1, 1, 'Документ', '*.doc|*.docx|*.odt|*.rtf|*.txt|*.pdf', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (2, 1, 'Писмо', '*.doc|*.docx|*.odt|*.rtf|*.txt', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (3, 1, 'Фактура', '*.pdf|*.doc|*.docx|*.odt|*.xls|*.xlsx|*.ods', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (4, 1, 'Договор', '*.pdf|*.doc|*.docx|*.odt', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (5, 1, 'Таблица', '*.xls|*.xlsx|*.ods|*.csv', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (6, 1, 'Презентация', '*.ppt|*.pptx|*.odp', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (7, 1, 'Изображение', '*.jpg|*.jpeg|*.png|*.gif|*.bmp|*.tif|*.tiff', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (8, 1, 'Друг', '', CURRENT_TIMESTAMP, 1);

-- appointment categories (acColor: RGB hex)
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (2, 1, 'Важна', 'FF8080', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (3, 1, 'Служебна', '8080FF', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (4, 1, 'Лична', '80FF80', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (5, 1, 'Отпуск', 'FFFF80', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (6, 1, 'Изисква подготовка', 'FFC080', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (7, 1, 'Изисква пътуване', 'C0C0FF', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (8, 1, 'Телефонен разговор', '80FFFF', CURRENT_TIMESTAMP, 1);

-- root folder (category 1) visible to the administrators group
INSERT INTO CATEGORIES (catID, catValid, catCategory, catToken, catPrivate, catSensData, catQuickArch, catAdded, catAddedBy) VALUES (1, 1, 'Документи', 'DOC', 0, 0, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO CATEGORYTOGROUPS (cgID, cgValid, cgCatID, cgGrID, cgAdded, cgAddedBy) VALUES (1, 1, 1, 1, CURRENT_TIMESTAMP, 1);

-- company settings (filled by the licence check)
INSERT INTO COMPANYSETTINGS (csID) VALUES (1);

-- new ids start above the base data
ALTER SEQUENCE HIBERNATE_SEQUENCE RESTART WITH 10000;
