-- BelviTor DMSREPO base data (every language), Firebird 3. DbAdminUtils.RunDataPopulationScripts adds Version(vID=1) after it.
-- The repository starts empty: document pages are added by the program.
ALTER SEQUENCE HIBERNATE_SEQUENCE RESTART WITH 10000;
