-- BelviTor DMSDATA base data (en; used for every language without its own dmsdata_base_data_<lang>.sql), Firebird 3. Run after dmsdata_create_db.sql by DbAdminUtils.RunDataPopulationScripts,
-- which then adds Version(vID=1) and SHAREDSETTINGS(ssID=1, 'dbLanguage'): do not use those ids here.
--
-- Initial login: user "admin", password "admin" (change it after the first login).
-- USERS.usPassword holds the password hash: Base64 of the SHA-1 of the UTF-8 bytes of the password
-- (LoginDialog.HashPassword), e.g. "admin" -> 0DPiKuNIrrVmD8IUCuw1hQxNqZc= ; the login compares that hash of the
-- typed password with UsersGroupsDAO.GetUserPassHash(user name) (the name is matched case-insensitively).
-- The administrator and the group "Administrators" hold every PermissionTypes bit (0x3FFFFF = 4194303).

-- groups, users
INSERT INTO GROUPS (grID, grValid, grGroup, grPermissions, grAdded, grAddedBy) VALUES (1, 1, 'Administrators', 4194303, CURRENT_TIMESTAMP, 1);
INSERT INTO USERS (usID, usValid, usUsername, usPassword, usPermissions, usFirstName, usLastName, usCoID, usAllowAlerts, usAdded, usAddedBy) VALUES (1, 1, 'admin', '0DPiKuNIrrVmD8IUCuw1hQxNqZc=', 4194303, 'Administrator', 'BelviTor', 2, 1, CURRENT_TIMESTAMP, 1);
INSERT INTO USERTOGROUPS (ugID, ugValid, ugUsID, ugGrID, ugAdded, ugAddedBy) VALUES (1, 1, 1, 1, CURRENT_TIMESTAMP, 1);

-- process statuses: psState 1 not started (default), 2 started, 3 finished, 4 paused (ProcStatusState)
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (1, 1, 'New', 1, 1, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (2, 1, 'Started', 2, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (3, 1, 'Finished', 3, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO PROCESSSTATUSES (psID, psValid, psStatus, psState, psDefault, psAdded, psAddedBy) VALUES (4, 1, 'Paused', 4, 0, CURRENT_TIMESTAMP, 1);

-- custom data types: cdtID = (int)BaseDataType + 1 (CacheDAO.GetCustomDataType(BaseDataType)); generic types CDGenTypes
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (1, 1, 'Text', 't', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (2, 1, 'Number', 'n', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (3, 1, 'Currency', 'n', 'C', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (4, 1, 'Quantity', 'n', 'F', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (5, 1, 'Percent', 'n', 'P', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (6, 1, 'Date', 'd', 'd', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (7, 1, 'Date and time', 'd', 'g', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (8, 1, 'Time', 'd', 't', CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (9, 1, 'Yes/No', 'b', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (10, 1, 'Data list', 'l', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (11, 1, 'Data table', 'a', NULL, CURRENT_TIMESTAMP, 1);
INSERT INTO CUSTOMDATATYPES (cdtID, cdtValid, cdtType, cdtGenType, cdtFormat, cdtAdded, cdtAddedBy) VALUES (12, 1, 'Choice list', 'e', NULL, CURRENT_TIMESTAMP, 1);

-- contact types: 1, 2 are parents (companies, organizations; DmsDataSQL.sqlGetOwnCompanyContact), 3 persons
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (1, 1, 'Company', 1, CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (2, 1, 'Organization', 1, CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTTYPES (ctID, ctValid, ctType, ctParent, ctAdded, ctAddedBy) VALUES (3, 1, 'Person', 0, CURRENT_TIMESTAMP, 1);

-- contact categories: 1 is the default one, 5 is the own company (DmsDataSQL.sqlGetOwnCompanyContact)
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (1, 1, 'Customers', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (2, 1, 'Suppliers', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (3, 1, 'Partners', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (4, 1, 'Other', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTCATEGORIES (ccID, ccValid, ccCategory, ccAdded, ccAddedBy) VALUES (5, 1, 'Own company', CURRENT_TIMESTAMP, 1);

-- the own company (contact 1) and the administrator's contact (2, USERS.usCoID): a person of the own company
INSERT INTO CONTACTS (coID, coValid, coCtID, coCcID, coCompanyName, coAdded, coAddedBy) VALUES (1, 1, 1, 5, 'Own company', CURRENT_TIMESTAMP, 1);
INSERT INTO CONTACTS (coID, coValid, coCtID, coCcID, coCoID, coCompanyName, coFirstName, coLastName, coAdded, coAddedBy) VALUES (2, 1, 3, 5, 1, 'Own company', 'Administrator', 'BelviTor', CURRENT_TIMESTAMP, 1);

-- document categories with the file extensions they take ("*.ext|*.ext")
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (1, 1, 'Document', '*.doc|*.docx|*.odt|*.rtf|*.txt|*.pdf', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (2, 1, 'Letter', '*.doc|*.docx|*.odt|*.rtf|*.txt', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (3, 1, 'Invoice', '*.pdf|*.doc|*.docx|*.odt|*.xls|*.xlsx|*.ods', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (4, 1, 'Contract', '*.pdf|*.doc|*.docx|*.odt', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (5, 1, 'Spreadsheet', '*.xls|*.xlsx|*.ods|*.csv', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (6, 1, 'Presentation', '*.ppt|*.pptx|*.odp', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (7, 1, 'Image', '*.jpg|*.jpeg|*.png|*.gif|*.bmp|*.tif|*.tiff', CURRENT_TIMESTAMP, 1);
INSERT INTO DOCUMENTCATEGORIES (dcID, dcValid, dcCategory, dcFileExtensions, dcAdded, dcAddedBy) VALUES (8, 1, 'Other', '', CURRENT_TIMESTAMP, 1);

-- appointment categories (acColor: RGB hex)
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (2, 1, 'Important', 'FF8080', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (3, 1, 'Business', '8080FF', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (4, 1, 'Personal', '80FF80', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (5, 1, 'Vacation', 'FFFF80', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (6, 1, 'Needs preparation', 'FFC080', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (7, 1, 'Travel required', 'C0C0FF', CURRENT_TIMESTAMP, 1);
INSERT INTO APPOINTMENTCATEGORIES (acID, acValid, acCategory, acColor, acAdded, acAddedBy) VALUES (8, 1, 'Phone call', '80FFFF', CURRENT_TIMESTAMP, 1);

-- root folder (category 1) visible to the administrators group
INSERT INTO CATEGORIES (catID, catValid, catCategory, catToken, catPrivate, catSensData, catQuickArch, catAdded, catAddedBy) VALUES (1, 1, 'Documents', 'DOC', 0, 0, 0, CURRENT_TIMESTAMP, 1);
INSERT INTO CATEGORYTOGROUPS (cgID, cgValid, cgCatID, cgGrID, cgAdded, cgAddedBy) VALUES (1, 1, 1, 1, CURRENT_TIMESTAMP, 1);

-- company settings (filled by the licence check)
INSERT INTO COMPANYSETTINGS (csID) VALUES (1);

-- new ids start above the base data
ALTER SEQUENCE HIBERNATE_SEQUENCE RESTART WITH 10000;
