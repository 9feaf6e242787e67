namespace belvitor.gui {
    using System.Diagnostics;

    using System.Resources;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    [CompilerGeneratedAttribute()]
    internal class Localize {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal Localize() {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("belvitor.gui.Localize", typeof(Localize).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string accessDenied {
            get {
                return ResourceManager.GetString("accessDenied", resourceCulture);
            }
        }
        
        internal static string accessDeniedItem {
            get {
                return ResourceManager.GetString("accessDeniedItem", resourceCulture);
            }
        }
        
        internal static string alertWorkedProcChecked {
            get {
                return ResourceManager.GetString("alertWorkedProcChecked", resourceCulture);
            }
        }
        
        internal static string alertWorkedProcUnchecked {
            get {
                return ResourceManager.GetString("alertWorkedProcUnchecked", resourceCulture);
            }
        }
        
        internal static string alertWorkerAddDoc {
            get {
                return ResourceManager.GetString("alertWorkerAddDoc", resourceCulture);
            }
        }
        
        internal static string alertWorkerAssigned {
            get {
                return ResourceManager.GetString("alertWorkerAssigned", resourceCulture);
            }
        }
        
        internal static string alertWorkerDelDoc {
            get {
                return ResourceManager.GetString("alertWorkerDelDoc", resourceCulture);
            }
        }
        
        internal static string alertWorkerDueDate {
            get {
                return ResourceManager.GetString("alertWorkerDueDate", resourceCulture);
            }
        }
        
        internal static string alertWorkerModDoc {
            get {
                return ResourceManager.GetString("alertWorkerModDoc", resourceCulture);
            }
        }
        
        internal static string alertWorkerNote {
            get {
                return ResourceManager.GetString("alertWorkerNote", resourceCulture);
            }
        }
        
        internal static string alertWorkerProcStateChanged {
            get {
                return ResourceManager.GetString("alertWorkerProcStateChanged", resourceCulture);
            }
        }
        
        internal static string alertWorkerUnassigned {
            get {
                return ResourceManager.GetString("alertWorkerUnassigned", resourceCulture);
            }
        }
        
        internal static string appAlreadyRunning {
            get {
                return ResourceManager.GetString("appAlreadyRunning", resourceCulture);
            }
        }
        
        internal static string appointAskDeleteSeries {
            get {
                return ResourceManager.GetString("appointAskDeleteSeries", resourceCulture);
            }
        }
        
        internal static string appointCategoryNone {
            get {
                return ResourceManager.GetString("appointCategoryNone", resourceCulture);
            }
        }
        
        internal static string appointEndMandatory {
            get {
                return ResourceManager.GetString("appointEndMandatory", resourceCulture);
            }
        }
        
        internal static string appointmentsTitle {
            get {
                return ResourceManager.GetString("appointmentsTitle", resourceCulture);
            }
        }
        
        internal static string appointReminderDay {
            get {
                return ResourceManager.GetString("appointReminderDay", resourceCulture);
            }
        }
        
        internal static string appointReminderDays {
            get {
                return ResourceManager.GetString("appointReminderDays", resourceCulture);
            }
        }
        
        internal static string appointReminderHour {
            get {
                return ResourceManager.GetString("appointReminderHour", resourceCulture);
            }
        }
        
        internal static string appointReminderHours {
            get {
                return ResourceManager.GetString("appointReminderHours", resourceCulture);
            }
        }
        
        internal static string appointReminderMinutes {
            get {
                return ResourceManager.GetString("appointReminderMinutes", resourceCulture);
            }
        }
        
        internal static string appointReminderNone {
            get {
                return ResourceManager.GetString("appointReminderNone", resourceCulture);
            }
        }
        
        internal static string appointReminderOverdue {
            get {
                return ResourceManager.GetString("appointReminderOverdue", resourceCulture);
            }
        }
        
        internal static string appointReminderWeek {
            get {
                return ResourceManager.GetString("appointReminderWeek", resourceCulture);
            }
        }
        
        internal static string appointReminderWeeks {
            get {
                return ResourceManager.GetString("appointReminderWeeks", resourceCulture);
            }
        }
        
        internal static string appointsActive {
            get {
                return ResourceManager.GetString("appointsActive", resourceCulture);
            }
        }
        
        internal static string appointsExportedMsg {
            get {
                return ResourceManager.GetString("appointsExportedMsg", resourceCulture);
            }
        }
        
        internal static string appointsFinished {
            get {
                return ResourceManager.GetString("appointsFinished", resourceCulture);
            }
        }
        
        internal static string appointsImportedMsg {
            get {
                return ResourceManager.GetString("appointsImportedMsg", resourceCulture);
            }
        }
        
        internal static string appointsImportTooMany {
            get {
                return ResourceManager.GetString("appointsImportTooMany", resourceCulture);
            }
        }
        
        internal static string appointStartMandatory {
            get {
                return ResourceManager.GetString("appointStartMandatory", resourceCulture);
            }
        }
        
        internal static string appointSubjectMandatory {
            get {
                return ResourceManager.GetString("appointSubjectMandatory", resourceCulture);
            }
        }
        
        internal static string apTipAssignedTo {
            get {
                return ResourceManager.GetString("apTipAssignedTo", resourceCulture);
            }
        }
        
        internal static string apTipEnds {
            get {
                return ResourceManager.GetString("apTipEnds", resourceCulture);
            }
        }
        
        internal static string apTipRecurrence {
            get {
                return ResourceManager.GetString("apTipRecurrence", resourceCulture);
            }
        }
        
        internal static string apTipRecurTime {
            get {
                return ResourceManager.GetString("apTipRecurTime", resourceCulture);
            }
        }
        
        internal static string apTipStarts {
            get {
                return ResourceManager.GetString("apTipStarts", resourceCulture);
            }
        }
        
        internal static string archDirMandatory {
            get {
                return ResourceManager.GetString("archDirMandatory", resourceCulture);
            }
        }
        
        internal static string archiv_canceled {
            get {
                return ResourceManager.GetString("archiv_canceled", resourceCulture);
            }
        }
        
        internal static string archNameMandatory {
            get {
                return ResourceManager.GetString("archNameMandatory", resourceCulture);
            }
        }
        
        internal static string archNoDocsSelected {
            get {
                return ResourceManager.GetString("archNoDocsSelected", resourceCulture);
            }
        }
        
        internal static string archPassMissing {
            get {
                return ResourceManager.GetString("archPassMissing", resourceCulture);
            }
        }
        
        internal static string archProviderDirectoryName {
            get {
                return ResourceManager.GetString("archProviderDirectoryName", resourceCulture);
            }
        }
        
        internal static string areYouSure {
            get {
                return ResourceManager.GetString("areYouSure", resourceCulture);
            }
        }
        
        internal static string cannotFindCustomData {
            get {
                return ResourceManager.GetString("cannotFindCustomData", resourceCulture);
            }
        }
        
        internal static string cannotFindProcess {
            get {
                return ResourceManager.GetString("cannotFindProcess", resourceCulture);
            }
        }
        
        internal static string cannotFindProcStep {
            get {
                return ResourceManager.GetString("cannotFindProcStep", resourceCulture);
            }
        }
        
        internal static string categoriesTitle {
            get {
                return ResourceManager.GetString("categoriesTitle", resourceCulture);
            }
        }
        
        internal static string categoryCannotDeleteRoot {
            get {
                return ResourceManager.GetString("categoryCannotDeleteRoot", resourceCulture);
            }
        }
        
        internal static string categoryGroupsMandatory {
            get {
                return ResourceManager.GetString("categoryGroupsMandatory", resourceCulture);
            }
        }
        
        internal static string categoryNameMandatory {
            get {
                return ResourceManager.GetString("categoryNameMandatory", resourceCulture);
            }
        }
        
        internal static string categoryNoMoreAllowed {
            get {
                return ResourceManager.GetString("categoryNoMoreAllowed", resourceCulture);
            }
        }
        
        internal static string categoryRenamePrompt {
            get {
                return ResourceManager.GetString("categoryRenamePrompt", resourceCulture);
            }
        }
        
        internal static string categoryRenameTitle {
            get {
                return ResourceManager.GetString("categoryRenameTitle", resourceCulture);
            }
        }
        
        internal static string catSelectionMandatory {
            get {
                return ResourceManager.GetString("catSelectionMandatory", resourceCulture);
            }
        }
        
        internal static string chooseArchDirectory {
            get {
                return ResourceManager.GetString("chooseArchDirectory", resourceCulture);
            }
        }
        
        internal static string chooseDocTitle {
            get {
                return ResourceManager.GetString("chooseDocTitle", resourceCulture);
            }
        }
        
        internal static string chooseExportFileTitle {
            get {
                return ResourceManager.GetString("chooseExportFileTitle", resourceCulture);
            }
        }
        
        internal static string chooseImportFileTitle {
            get {
                return ResourceManager.GetString("chooseImportFileTitle", resourceCulture);
            }
        }
        
        internal static string comboChoiceAll {
            get {
                return ResourceManager.GetString("comboChoiceAll", resourceCulture);
            }
        }
        
        internal static string configAskSaveAs {
            get {
                return ResourceManager.GetString("configAskSaveAs", resourceCulture);
            }
        }
        
        internal static string contactCompsAndOrgs {
            get {
                return ResourceManager.GetString("contactCompsAndOrgs", resourceCulture);
            }
        }
        
        internal static string contactDataInvalid {
            get {
                return ResourceManager.GetString("contactDataInvalid", resourceCulture);
            }
        }
        
        internal static string contactInUsage {
            get {
                return ResourceManager.GetString("contactInUsage", resourceCulture);
            }
        }
        
        internal static string contactNoCategory {
            get {
                return ResourceManager.GetString("contactNoCategory", resourceCulture);
            }
        }
        
        internal static string contactPersonals {
            get {
                return ResourceManager.GetString("contactPersonals", resourceCulture);
            }
        }
        
        internal static string contactSelectionMandatory {
            get {
                return ResourceManager.GetString("contactSelectionMandatory", resourceCulture);
            }
        }
        
        internal static string contactsExportedMsg {
            get {
                return ResourceManager.GetString("contactsExportedMsg", resourceCulture);
            }
        }
        
        internal static string contactsImportedMsg {
            get {
                return ResourceManager.GetString("contactsImportedMsg", resourceCulture);
            }
        }
        
        internal static string contactsImportTooMany {
            get {
                return ResourceManager.GetString("contactsImportTooMany", resourceCulture);
            }
        }
        
        internal static string contactsTitle {
            get {
                return ResourceManager.GetString("contactsTitle", resourceCulture);
            }
        }
        
        internal static string contactUncheckChildren {
            get {
                return ResourceManager.GetString("contactUncheckChildren", resourceCulture);
            }
        }
        
        internal static string copyInvalid {
            get {
                return ResourceManager.GetString("copyInvalid", resourceCulture);
            }
        }
        
        internal static string customDataDescrMandatory {
            get {
                return ResourceManager.GetString("customDataDescrMandatory", resourceCulture);
            }
        }
        
        internal static string customDataTypeMandatory {
            get {
                return ResourceManager.GetString("customDataTypeMandatory", resourceCulture);
            }
        }
        
        internal static string customDataValueDataList {
            get {
                return ResourceManager.GetString("customDataValueDataList", resourceCulture);
            }
        }
        
        internal static string customDataValueDataTable {
            get {
                return ResourceManager.GetString("customDataValueDataTable", resourceCulture);
            }
        }
        
        internal static string customDataValueNo {
            get {
                return ResourceManager.GetString("customDataValueNo", resourceCulture);
            }
        }
        
        internal static string customDataValueYes {
            get {
                return ResourceManager.GetString("customDataValueYes", resourceCulture);
            }
        }
        
        internal static string dbAskAutoCreateDatabase {
            get {
                return ResourceManager.GetString("dbAskAutoCreateDatabase", resourceCulture);
            }
        }
        
        internal static string dbAskCreateDatabase {
            get {
                return ResourceManager.GetString("dbAskCreateDatabase", resourceCulture);
            }
        }
        
        internal static string dbaUserMandatory {
            get {
                return ResourceManager.GetString("dbaUserMandatory", resourceCulture);
            }
        }
        
        internal static string dbBackupNotFound {
            get {
                return ResourceManager.GetString("dbBackupNotFound", resourceCulture);
            }
        }
        
        internal static string dbConnectionFailed {
            get {
                return ResourceManager.GetString("dbConnectionFailed", resourceCulture);
            }
        }
        
        internal static string dbConnectionSucceeded {
            get {
                return ResourceManager.GetString("dbConnectionSucceeded", resourceCulture);
            }
        }
        
        internal static string dbCreateCancelled {
            get {
                return ResourceManager.GetString("dbCreateCancelled", resourceCulture);
            }
        }
        
        internal static string dbCreateDatabaseExists {
            get {
                return ResourceManager.GetString("dbCreateDatabaseExists", resourceCulture);
            }
        }
        
        internal static string dbCreateLocalhostOnly {
            get {
                return ResourceManager.GetString("dbCreateLocalhostOnly", resourceCulture);
            }
        }
        
        internal static string dbDatabasesCreated {
            get {
                return ResourceManager.GetString("dbDatabasesCreated", resourceCulture);
            }
        }
        
        internal static string dbDataRepoDuplicate {
            get {
                return ResourceManager.GetString("dbDataRepoDuplicate", resourceCulture);
            }
        }
        
        internal static string dbDeleteLocalhostOnly {
            get {
                return ResourceManager.GetString("dbDeleteLocalhostOnly", resourceCulture);
            }
        }
        
        internal static string dbDmsDataMandatory {
            get {
                return ResourceManager.GetString("dbDmsDataMandatory", resourceCulture);
            }
        }
        
        internal static string dbDmsRepoMandatory {
            get {
                return ResourceManager.GetString("dbDmsRepoMandatory", resourceCulture);
            }
        }
        
        internal static string dbOpSuccess {
            get {
                return ResourceManager.GetString("dbOpSuccess", resourceCulture);
            }
        }
        
        internal static string dbProviderMandatory {
            get {
                return ResourceManager.GetString("dbProviderMandatory", resourceCulture);
            }
        }
        
        internal static string dbServerMandatory {
            get {
                return ResourceManager.GetString("dbServerMandatory", resourceCulture);
            }
        }
        
        internal static string dbUserCannotBeDba {
            get {
                return ResourceManager.GetString("dbUserCannotBeDba", resourceCulture);
            }
        }
        
        internal static string dbUserMandatory {
            get {
                return ResourceManager.GetString("dbUserMandatory", resourceCulture);
            }
        }
        
        internal static string docArchived {
            get {
                return ResourceManager.GetString("docArchived", resourceCulture);
            }
        }
        
        internal static string docCategoryMandatory {
            get {
                return ResourceManager.GetString("docCategoryMandatory", resourceCulture);
            }
        }
        
        internal static string docCheckedOut {
            get {
                return ResourceManager.GetString("docCheckedOut", resourceCulture);
            }
        }
        
        internal static string docDescrHyperlink {
            get {
                return ResourceManager.GetString("docDescrHyperlink", resourceCulture);
            }
        }
        
        internal static string docDescrScanned {
            get {
                return ResourceManager.GetString("docDescrScanned", resourceCulture);
            }
        }
        
        internal static string docNoFileOpener {
            get {
                return ResourceManager.GetString("docNoFileOpener", resourceCulture);
            }
        }
        
        internal static string docNoPages {
            get {
                return ResourceManager.GetString("docNoPages", resourceCulture);
            }
        }
        
        internal static string docNoProvider {
            get {
                return ResourceManager.GetString("docNoProvider", resourceCulture);
            }
        }
        
        internal static string docOpenCanceled {
            get {
                return ResourceManager.GetString("docOpenCanceled", resourceCulture);
            }
        }
        
        internal static string docOpenCancelled {
            get {
                return ResourceManager.GetString("docOpenCancelled", resourceCulture);
            }
        }
        
        internal static string docOpenExists {
            get {
                return ResourceManager.GetString("docOpenExists", resourceCulture);
            }
        }
        
        internal static string docOpenFailed {
            get {
                return ResourceManager.GetString("docOpenFailed", resourceCulture);
            }
        }
        
        internal static string docReplaceOrNot {
            get {
                return ResourceManager.GetString("docReplaceOrNot", resourceCulture);
            }
        }
        
        internal static string docRestoreAndTryAgain {
            get {
                return ResourceManager.GetString("docRestoreAndTryAgain", resourceCulture);
            }
        }
        
        internal static string docRestoreAskAdmin {
            get {
                return ResourceManager.GetString("docRestoreAskAdmin", resourceCulture);
            }
        }
        
        internal static string docsBackupCompleted {
            get {
                return ResourceManager.GetString("docsBackupCompleted", resourceCulture);
            }
        }
        
        internal static string docScannedExport {
            get {
                return ResourceManager.GetString("docScannedExport", resourceCulture);
            }
        }
        
        internal static string docScannedImport {
            get {
                return ResourceManager.GetString("docScannedImport", resourceCulture);
            }
        }
        
        internal static string docsExportCompleted {
            get {
                return ResourceManager.GetString("docsExportCompleted", resourceCulture);
            }
        }
        
        internal static string docsExportFolderName {
            get {
                return ResourceManager.GetString("docsExportFolderName", resourceCulture);
            }
        }
        
        internal static string docsExportFolderNoRoot {
            get {
                return ResourceManager.GetString("docsExportFolderNoRoot", resourceCulture);
            }
        }
        
        internal static string docsExportZipName {
            get {
                return ResourceManager.GetString("docsExportZipName", resourceCulture);
            }
        }
        
        internal static string docsExportZipNoFile {
            get {
                return ResourceManager.GetString("docsExportZipNoFile", resourceCulture);
            }
        }
        
        internal static string docsOpenedWarning {
            get {
                return ResourceManager.GetString("docsOpenedWarning", resourceCulture);
            }
        }
        
        internal static string docsPrintCompleted {
            get {
                return ResourceManager.GetString("docsPrintCompleted", resourceCulture);
            }
        }
        
        internal static string docsRestoreCompleted {
            get {
                return ResourceManager.GetString("docsRestoreCompleted", resourceCulture);
            }
        }
        
        internal static string docsSendCompleted {
            get {
                return ResourceManager.GetString("docsSendCompleted", resourceCulture);
            }
        }
        
        internal static string docSubjectMandatory {
            get {
                return ResourceManager.GetString("docSubjectMandatory", resourceCulture);
            }
        }
        
        internal static string docTemplatesNoGroup {
            get {
                return ResourceManager.GetString("docTemplatesNoGroup", resourceCulture);
            }
        }
        
        internal static string docTipArchived {
            get {
                return ResourceManager.GetString("docTipArchived", resourceCulture);
            }
        }
        
        internal static string docTipBelongsTo {
            get {
                return ResourceManager.GetString("docTipBelongsTo", resourceCulture);
            }
        }
        
        internal static string docTipCheckedOut {
            get {
                return ResourceManager.GetString("docTipCheckedOut", resourceCulture);
            }
        }
        
        internal static string docTipMarked {
            get {
                return ResourceManager.GetString("docTipMarked", resourceCulture);
            }
        }
        
        internal static string docTipModified {
            get {
                return ResourceManager.GetString("docTipModified", resourceCulture);
            }
        }
        
        internal static string docTipRequested {
            get {
                return ResourceManager.GetString("docTipRequested", resourceCulture);
            }
        }
        
        internal static string docTipRestored {
            get {
                return ResourceManager.GetString("docTipRestored", resourceCulture);
            }
        }
        
        internal static string document {
            get {
                return ResourceManager.GetString("document", resourceCulture);
            }
        }
        
        internal static string enter_arch_pass {
            get {
                return ResourceManager.GetString("enter_arch_pass", resourceCulture);
            }
        }
        
        internal static string errAskSendToMelremex {
            get {
                return ResourceManager.GetString("errAskSendToMelremex", resourceCulture);
            }
        }
        
        internal static string errDefErrorMessage {
            get {
                return ResourceManager.GetString("errDefErrorMessage", resourceCulture);
            }
        }
        
        internal static string exportCancelled {
            get {
                return ResourceManager.GetString("exportCancelled", resourceCulture);
            }
        }
        
        internal static string exportNoDataTable {
            get {
                return ResourceManager.GetString("exportNoDataTable", resourceCulture);
            }
        }
        
        internal static string exportSuccessful {
            get {
                return ResourceManager.GetString("exportSuccessful", resourceCulture);
            }
        }
        
        internal static string feedbackSentSuccess {
            get {
                return ResourceManager.GetString("feedbackSentSuccess", resourceCulture);
            }
        }
        
        internal static string firstUseHint1 {
            get {
                return ResourceManager.GetString("firstUseHint1", resourceCulture);
            }
        }
        
        internal static string groupInUsage {
            get {
                return ResourceManager.GetString("groupInUsage", resourceCulture);
            }
        }
        
        internal static string groupNameDuplicate {
            get {
                return ResourceManager.GetString("groupNameDuplicate", resourceCulture);
            }
        }
        
        internal static string groupNameMandatory {
            get {
                return ResourceManager.GetString("groupNameMandatory", resourceCulture);
            }
        }
        
        internal static string impexProviderExcel {
            get {
                return ResourceManager.GetString("impexProviderExcel", resourceCulture);
            }
        }
        
        internal static string impexProviderTextDelimited {
            get {
                return ResourceManager.GetString("impexProviderTextDelimited", resourceCulture);
            }
        }
        
        internal static string impexProviderTextFixedLen {
            get {
                return ResourceManager.GetString("impexProviderTextFixedLen", resourceCulture);
            }
        }
        
        internal static string imphigh {
            get {
                return ResourceManager.GetString("imphigh", resourceCulture);
            }
        }
        
        internal static string implow {
            get {
                return ResourceManager.GetString("implow", resourceCulture);
            }
        }
        
        internal static string impnormal {
            get {
                return ResourceManager.GetString("impnormal", resourceCulture);
            }
        }
        
        internal static string importCancelled {
            get {
                return ResourceManager.GetString("importCancelled", resourceCulture);
            }
        }
        
        internal static string importFieldNameMandatory {
            get {
                return ResourceManager.GetString("importFieldNameMandatory", resourceCulture);
            }
        }
        
        internal static string importMailDocCategory {
            get {
                return ResourceManager.GetString("importMailDocCategory", resourceCulture);
            }
        }
        
        internal static string importMailNoSubject {
            get {
                return ResourceManager.GetString("importMailNoSubject", resourceCulture);
            }
        }
        
        internal static string importSaveAsNameMandatory {
            get {
                return ResourceManager.GetString("importSaveAsNameMandatory", resourceCulture);
            }
        }
        
        internal static string importSaveAsPrompt {
            get {
                return ResourceManager.GetString("importSaveAsPrompt", resourceCulture);
            }
        }
        
        internal static string importSaveAsTitle {
            get {
                return ResourceManager.GetString("importSaveAsTitle", resourceCulture);
            }
        }
        
        internal static string importSettingsNotSaved {
            get {
                return ResourceManager.GetString("importSettingsNotSaved", resourceCulture);
            }
        }
        
        internal static string importSuccessful {
            get {
                return ResourceManager.GetString("importSuccessful", resourceCulture);
            }
        }
        
        internal static string invalid_settings_format {
            get {
                return ResourceManager.GetString("invalid_settings_format", resourceCulture);
            }
        }
        
        internal static string invalidDocType {
            get {
                return ResourceManager.GetString("invalidDocType", resourceCulture);
            }
        }
        
        internal static string invalidHyperlink {
            get {
                return ResourceManager.GetString("invalidHyperlink", resourceCulture);
            }
        }
        
        internal static string lblHeight {
            get {
                return ResourceManager.GetString("lblHeight", resourceCulture);
            }
        }
        
        internal static string lblPageOfPages {
            get {
                return ResourceManager.GetString("lblPageOfPages", resourceCulture);
            }
        }
        
        internal static string lblScale {
            get {
                return ResourceManager.GetString("lblScale", resourceCulture);
            }
        }
        
        internal static string lblWidth {
            get {
                return ResourceManager.GetString("lblWidth", resourceCulture);
            }
        }
        
        internal static string lmAllFieldsMandatory {
            get {
                return ResourceManager.GetString("lmAllFieldsMandatory", resourceCulture);
            }
        }
        
        internal static string lmChooseLicenseFile {
            get {
                return ResourceManager.GetString("lmChooseLicenseFile", resourceCulture);
            }
        }
        
        internal static string lmChooseRequestDir {
            get {
                return ResourceManager.GetString("lmChooseRequestDir", resourceCulture);
            }
        }
        
        internal static string lmChooseUserDataDir {
            get {
                return ResourceManager.GetString("lmChooseUserDataDir", resourceCulture);
            }
        }
        
        internal static string lmErrorCreatingRequest {
            get {
                return ResourceManager.GetString("lmErrorCreatingRequest", resourceCulture);
            }
        }
        
        internal static string lmExpirationInfo {
            get {
                return ResourceManager.GetString("lmExpirationInfo", resourceCulture);
            }
        }
        
        internal static string lmFileNotFound {
            get {
                return ResourceManager.GetString("lmFileNotFound", resourceCulture);
            }
        }
        
        internal static string lmFirstUse {
            get {
                return ResourceManager.GetString("lmFirstUse", resourceCulture);
            }
        }
        
        internal static string lmLicenseExpired {
            get {
                return ResourceManager.GetString("lmLicenseExpired", resourceCulture);
            }
        }
        
        internal static string lmLicRejected {
            get {
                return ResourceManager.GetString("lmLicRejected", resourceCulture);
            }
        }
        
        internal static string lmRequestCancelled {
            get {
                return ResourceManager.GetString("lmRequestCancelled", resourceCulture);
            }
        }
        
        internal static string lmRequestDirMandatory {
            get {
                return ResourceManager.GetString("lmRequestDirMandatory", resourceCulture);
            }
        }
        
        internal static string lmRequestSucceeded {
            get {
                return ResourceManager.GetString("lmRequestSucceeded", resourceCulture);
            }
        }
        
        internal static string lmUserDataDirMandatory {
            get {
                return ResourceManager.GetString("lmUserDataDirMandatory", resourceCulture);
            }
        }
        
        internal static string lmVendorBankTransfer {
            get {
                return ResourceManager.GetString("lmVendorBankTransfer", resourceCulture);
            }
        }
        
        internal static string lmVendorContract {
            get {
                return ResourceManager.GetString("lmVendorContract", resourceCulture);
            }
        }
        
        internal static string lmVendorOther {
            get {
                return ResourceManager.GetString("lmVendorOther", resourceCulture);
            }
        }
        
        internal static string lmVendorShareIt {
            get {
                return ResourceManager.GetString("lmVendorShareIt", resourceCulture);
            }
        }
        
        internal static string lmVendorTrial {
            get {
                return ResourceManager.GetString("lmVendorTrial", resourceCulture);
            }
        }
        
        internal static string lmVendorUnknown {
            get {
                return ResourceManager.GetString("lmVendorUnknown", resourceCulture);
            }
        }
        
        internal static string lmWebUnavailable {
            get {
                return ResourceManager.GetString("lmWebUnavailable", resourceCulture);
            }
        }
        
        internal static string loggedInAs {
            get {
                return ResourceManager.GetString("loggedInAs", resourceCulture);
            }
        }
        
        internal static string loginFailed {
            get {
                return ResourceManager.GetString("loginFailed", resourceCulture);
            }
        }
        
        internal static string loginUserLogged {
            get {
                return ResourceManager.GetString("loginUserLogged", resourceCulture);
            }
        }
        
        internal static string mailSmtpFromMandatory {
            get {
                return ResourceManager.GetString("mailSmtpFromMandatory", resourceCulture);
            }
        }
        
        internal static string mailSmtpHostMandatory {
            get {
                return ResourceManager.GetString("mailSmtpHostMandatory", resourceCulture);
            }
        }
        
        internal static string msgFileServerSendSuccess {
            get {
                return ResourceManager.GetString("msgFileServerSendSuccess", resourceCulture);
            }
        }
        
        internal static string msgSendFileCanceled {
            get {
                return ResourceManager.GetString("msgSendFileCanceled", resourceCulture);
            }
        }
        
        internal static string msgSendFileDirectAsk {
            get {
                return ResourceManager.GetString("msgSendFileDirectAsk", resourceCulture);
            }
        }
        
        internal static string msgSendFileDirectOk {
            get {
                return ResourceManager.GetString("msgSendFileDirectOk", resourceCulture);
            }
        }
        
        internal static string msgSendFileDirectServer {
            get {
                return ResourceManager.GetString("msgSendFileDirectServer", resourceCulture);
            }
        }
        
        internal static string msgSendFileFailed {
            get {
                return ResourceManager.GetString("msgSendFileFailed", resourceCulture);
            }
        }
        
        internal static string msgSendFileRejected {
            get {
                return ResourceManager.GetString("msgSendFileRejected", resourceCulture);
            }
        }
        
        internal static string msgSendFileServerAsk {
            get {
                return ResourceManager.GetString("msgSendFileServerAsk", resourceCulture);
            }
        }
        
        internal static string msgSendFileServerOk {
            get {
                return ResourceManager.GetString("msgSendFileServerOk", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyAddDoc {
            get {
                return ResourceManager.GetString("msgTypeNotifyAddDoc", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyDelDoc {
            get {
                return ResourceManager.GetString("msgTypeNotifyDelDoc", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyDueDate {
            get {
                return ResourceManager.GetString("msgTypeNotifyDueDate", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyModDoc {
            get {
                return ResourceManager.GetString("msgTypeNotifyModDoc", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyNote {
            get {
                return ResourceManager.GetString("msgTypeNotifyNote", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyProcCheck {
            get {
                return ResourceManager.GetString("msgTypeNotifyProcCheck", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyProcState {
            get {
                return ResourceManager.GetString("msgTypeNotifyProcState", resourceCulture);
            }
        }
        
        internal static string msgTypeNotifyTask {
            get {
                return ResourceManager.GetString("msgTypeNotifyTask", resourceCulture);
            }
        }
        
        internal static string msgTypeUserTalk {
            get {
                return ResourceManager.GetString("msgTypeUserTalk", resourceCulture);
            }
        }
        
        internal static string newCustomDataTitle {
            get {
                return ResourceManager.GetString("newCustomDataTitle", resourceCulture);
            }
        }
        
        internal static string newNoteTitle {
            get {
                return ResourceManager.GetString("newNoteTitle", resourceCulture);
            }
        }
        
        internal static string newProcess {
            get {
                return ResourceManager.GetString("newProcess", resourceCulture);
            }
        }
        
        internal static string newProcStep {
            get {
                return ResourceManager.GetString("newProcStep", resourceCulture);
            }
        }
        
        internal static string newWorkflow {
            get {
                return ResourceManager.GetString("newWorkflow", resourceCulture);
            }
        }
        
        internal static string newWorkStep {
            get {
                return ResourceManager.GetString("newWorkStep", resourceCulture);
            }
        }
        
        internal static string noteChecked {
            get {
                return ResourceManager.GetString("noteChecked", resourceCulture);
            }
        }
        
        internal static string noteConfirmed {
            get {
                return ResourceManager.GetString("noteConfirmed", resourceCulture);
            }
        }
        
        internal static string objStillInUse {
            get {
                return ResourceManager.GetString("objStillInUse", resourceCulture);
            }
        }
        
        internal static string objTypeAppointment {
            get {
                return ResourceManager.GetString("objTypeAppointment", resourceCulture);
            }
        }
        
        internal static string objTypeCategory {
            get {
                return ResourceManager.GetString("objTypeCategory", resourceCulture);
            }
        }
        
        internal static string objTypeContact {
            get {
                return ResourceManager.GetString("objTypeContact", resourceCulture);
            }
        }
        
        internal static string objTypeCustomData {
            get {
                return ResourceManager.GetString("objTypeCustomData", resourceCulture);
            }
        }
        
        internal static string objTypeDocument {
            get {
                return ResourceManager.GetString("objTypeDocument", resourceCulture);
            }
        }
        
        internal static string objTypeMessage {
            get {
                return ResourceManager.GetString("objTypeMessage", resourceCulture);
            }
        }
        
        internal static string objTypeNote {
            get {
                return ResourceManager.GetString("objTypeNote", resourceCulture);
            }
        }
        
        internal static string objTypeProcess {
            get {
                return ResourceManager.GetString("objTypeProcess", resourceCulture);
            }
        }
        
        internal static string objTypeTemplate {
            get {
                return ResourceManager.GetString("objTypeTemplate", resourceCulture);
            }
        }
        
        internal static string objTypeWorkflow {
            get {
                return ResourceManager.GetString("objTypeWorkflow", resourceCulture);
            }
        }
        
        internal static string ocrNoOcrProvider {
            get {
                return ResourceManager.GetString("ocrNoOcrProvider", resourceCulture);
            }
        }
        
        internal static string oneInstanceAllowed {
            get {
                return ResourceManager.GetString("oneInstanceAllowed", resourceCulture);
            }
        }
        
        internal static string overwrite_archive {
            get {
                return ResourceManager.GetString("overwrite_archive", resourceCulture);
            }
        }
        
        internal static string passwordMandatory {
            get {
                return ResourceManager.GetString("passwordMandatory", resourceCulture);
            }
        }
        
        internal static string passwordNotMatching {
            get {
                return ResourceManager.GetString("passwordNotMatching", resourceCulture);
            }
        }
        
        internal static string pctTypeCreated {
            get {
                return ResourceManager.GetString("pctTypeCreated", resourceCulture);
            }
        }
        
        internal static string pctTypeDeleted {
            get {
                return ResourceManager.GetString("pctTypeDeleted", resourceCulture);
            }
        }
        
        internal static string pctTypeFinished {
            get {
                return ResourceManager.GetString("pctTypeFinished", resourceCulture);
            }
        }
        
        internal static string pctTypeMarked {
            get {
                return ResourceManager.GetString("pctTypeMarked", resourceCulture);
            }
        }
        
        internal static string pctTypeModified {
            get {
                return ResourceManager.GetString("pctTypeModified", resourceCulture);
            }
        }
        
        internal static string pctTypeNotStarted {
            get {
                return ResourceManager.GetString("pctTypeNotStarted", resourceCulture);
            }
        }
        
        internal static string pctTypePaused {
            get {
                return ResourceManager.GetString("pctTypePaused", resourceCulture);
            }
        }
        
        internal static string pctTypeRestarted {
            get {
                return ResourceManager.GetString("pctTypeRestarted", resourceCulture);
            }
        }
        
        internal static string pctTypeRestored {
            get {
                return ResourceManager.GetString("pctTypeRestored", resourceCulture);
            }
        }
        
        internal static string pctTypeStarted {
            get {
                return ResourceManager.GetString("pctTypeStarted", resourceCulture);
            }
        }
        
        internal static string pctTypeUndeleted {
            get {
                return ResourceManager.GetString("pctTypeUndeleted", resourceCulture);
            }
        }
        
        internal static string pctTypeUnmarked {
            get {
                return ResourceManager.GetString("pctTypeUnmarked", resourceCulture);
            }
        }
        
        internal static string printPageLandscape {
            get {
                return ResourceManager.GetString("printPageLandscape", resourceCulture);
            }
        }
        
        internal static string printPagePortrait {
            get {
                return ResourceManager.GetString("printPagePortrait", resourceCulture);
            }
        }
        
        internal static string processDescEmpty {
            get {
                return ResourceManager.GetString("processDescEmpty", resourceCulture);
            }
        }
        
        internal static string processDescMandarory {
            get {
                return ResourceManager.GetString("processDescMandarory", resourceCulture);
            }
        }
        
        internal static string processDescTooLong {
            get {
                return ResourceManager.GetString("processDescTooLong", resourceCulture);
            }
        }
        
        internal static string processesActive {
            get {
                return ResourceManager.GetString("processesActive", resourceCulture);
            }
        }
        
        internal static string processesFinished {
            get {
                return ResourceManager.GetString("processesFinished", resourceCulture);
            }
        }
        
        internal static string processesTitle {
            get {
                return ResourceManager.GetString("processesTitle", resourceCulture);
            }
        }
        
        internal static string processGroupsMandarory {
            get {
                return ResourceManager.GetString("processGroupsMandarory", resourceCulture);
            }
        }
        
        internal static string processNewPrompt {
            get {
                return ResourceManager.GetString("processNewPrompt", resourceCulture);
            }
        }
        
        internal static string processNewTitle {
            get {
                return ResourceManager.GetString("processNewTitle", resourceCulture);
            }
        }
        
        internal static string processPrivateButWorkers {
            get {
                return ResourceManager.GetString("processPrivateButWorkers", resourceCulture);
            }
        }
        
        internal static string processSelectionMandatory {
            get {
                return ResourceManager.GetString("processSelectionMandatory", resourceCulture);
            }
        }
        
        internal static string processTitle {
            get {
                return ResourceManager.GetString("processTitle", resourceCulture);
            }
        }
        
        internal static string procStatusPaused {
            get {
                return ResourceManager.GetString("procStatusPaused", resourceCulture);
            }
        }
        
        internal static string procTipAdded {
            get {
                return ResourceManager.GetString("procTipAdded", resourceCulture);
            }
        }
        
        internal static string procTipAssignedTo {
            get {
                return ResourceManager.GetString("procTipAssignedTo", resourceCulture);
            }
        }
        
        internal static string procTipBy {
            get {
                return ResourceManager.GetString("procTipBy", resourceCulture);
            }
        }
        
        internal static string procTipCurStep {
            get {
                return ResourceManager.GetString("procTipCurStep", resourceCulture);
            }
        }
        
        internal static string procTipDeleted {
            get {
                return ResourceManager.GetString("procTipDeleted", resourceCulture);
            }
        }
        
        internal static string procTipDueDate {
            get {
                return ResourceManager.GetString("procTipDueDate", resourceCulture);
            }
        }
        
        internal static string procTipEstDays {
            get {
                return ResourceManager.GetString("procTipEstDays", resourceCulture);
            }
        }
        
        internal static string procTipEstLblDays {
            get {
                return ResourceManager.GetString("procTipEstLblDays", resourceCulture);
            }
        }
        
        internal static string procTipEstLblHours {
            get {
                return ResourceManager.GetString("procTipEstLblHours", resourceCulture);
            }
        }
        
        internal static string procTipFinished {
            get {
                return ResourceManager.GetString("procTipFinished", resourceCulture);
            }
        }
        
        internal static string procTipMarked {
            get {
                return ResourceManager.GetString("procTipMarked", resourceCulture);
            }
        }
        
        internal static string procTipStarted {
            get {
                return ResourceManager.GetString("procTipStarted", resourceCulture);
            }
        }
        
        internal static string recurDescBegin {
            get {
                return ResourceManager.GetString("recurDescBegin", resourceCulture);
            }
        }
        
        internal static string recurDescDaily1 {
            get {
                return ResourceManager.GetString("recurDescDaily1", resourceCulture);
            }
        }
        
        internal static string recurDescDailyX {
            get {
                return ResourceManager.GetString("recurDescDailyX", resourceCulture);
            }
        }
        
        internal static string recurDescDaysAll {
            get {
                return ResourceManager.GetString("recurDescDaysAll", resourceCulture);
            }
        }
        
        internal static string recurDescDaysWeekday {
            get {
                return ResourceManager.GetString("recurDescDaysWeekday", resourceCulture);
            }
        }
        
        internal static string recurDescDaysWeekend {
            get {
                return ResourceManager.GetString("recurDescDaysWeekend", resourceCulture);
            }
        }
        
        internal static string recurDescEndDate {
            get {
                return ResourceManager.GetString("recurDescEndDate", resourceCulture);
            }
        }
        
        internal static string recurDescEndTime {
            get {
                return ResourceManager.GetString("recurDescEndTime", resourceCulture);
            }
        }
        
        internal static string recurDescInst1st {
            get {
                return ResourceManager.GetString("recurDescInst1st", resourceCulture);
            }
        }
        
        internal static string recurDescInst2nd {
            get {
                return ResourceManager.GetString("recurDescInst2nd", resourceCulture);
            }
        }
        
        internal static string recurDescInst3rd {
            get {
                return ResourceManager.GetString("recurDescInst3rd", resourceCulture);
            }
        }
        
        internal static string recurDescInst4th {
            get {
                return ResourceManager.GetString("recurDescInst4th", resourceCulture);
            }
        }
        
        internal static string recurDescInstLast {
            get {
                return ResourceManager.GetString("recurDescInstLast", resourceCulture);
            }
        }
        
        internal static string recurDescMonthly1 {
            get {
                return ResourceManager.GetString("recurDescMonthly1", resourceCulture);
            }
        }
        
        internal static string recurDescMonthlyNth1 {
            get {
                return ResourceManager.GetString("recurDescMonthlyNth1", resourceCulture);
            }
        }
        
        internal static string recurDescMonthlyNthX {
            get {
                return ResourceManager.GetString("recurDescMonthlyNthX", resourceCulture);
            }
        }
        
        internal static string recurDescMonthlyX {
            get {
                return ResourceManager.GetString("recurDescMonthlyX", resourceCulture);
            }
        }
        
        internal static string recurDescStartDate {
            get {
                return ResourceManager.GetString("recurDescStartDate", resourceCulture);
            }
        }
        
        internal static string recurDescStartTime {
            get {
                return ResourceManager.GetString("recurDescStartTime", resourceCulture);
            }
        }
        
        internal static string recurDescWeeklyX {
            get {
                return ResourceManager.GetString("recurDescWeeklyX", resourceCulture);
            }
        }
        
        internal static string recurDescYearly {
            get {
                return ResourceManager.GetString("recurDescYearly", resourceCulture);
            }
        }
        
        internal static string recurDescYearlyNth {
            get {
                return ResourceManager.GetString("recurDescYearlyNth", resourceCulture);
            }
        }
        
        internal static string recurrenceDayOfWeekMissing {
            get {
                return ResourceManager.GetString("recurrenceDayOfWeekMissing", resourceCulture);
            }
        }
        
        internal static string recurrenceEndDateMissing {
            get {
                return ResourceManager.GetString("recurrenceEndDateMissing", resourceCulture);
            }
        }
        
        internal static string recurrenceIntervalMissing {
            get {
                return ResourceManager.GetString("recurrenceIntervalMissing", resourceCulture);
            }
        }
        
        internal static string recurrenceMonthDayMissing {
            get {
                return ResourceManager.GetString("recurrenceMonthDayMissing", resourceCulture);
            }
        }
        
        internal static string recurrenceOcurrencesMissing {
            get {
                return ResourceManager.GetString("recurrenceOcurrencesMissing", resourceCulture);
            }
        }
        
        internal static string recurrenceStartDateMandatory {
            get {
                return ResourceManager.GetString("recurrenceStartDateMandatory", resourceCulture);
            }
        }
        
        internal static string reportAllContactsName {
            get {
                return ResourceManager.GetString("reportAllContactsName", resourceCulture);
            }
        }
        
        internal static string reportContactsByCategoryName {
            get {
                return ResourceManager.GetString("reportContactsByCategoryName", resourceCulture);
            }
        }
        
        internal static string reportMarkedDocs {
            get {
                return ResourceManager.GetString("reportMarkedDocs", resourceCulture);
            }
        }
        
        internal static string reportProcByCatName {
            get {
                return ResourceManager.GetString("reportProcByCatName", resourceCulture);
            }
        }
        
        internal static string reportProcByWorkersName {
            get {
                return ResourceManager.GetString("reportProcByWorkersName", resourceCulture);
            }
        }
        
        internal static string reportProcessesHistoryName {
            get {
                return ResourceManager.GetString("reportProcessesHistoryName", resourceCulture);
            }
        }
        
        internal static string reportWhatsFinishedName {
            get {
                return ResourceManager.GetString("reportWhatsFinishedName", resourceCulture);
            }
        }
        
        internal static string settingAppointCategoryPrompt {
            get {
                return ResourceManager.GetString("settingAppointCategoryPrompt", resourceCulture);
            }
        }
        
        internal static string settingAppointCategoryTitle {
            get {
                return ResourceManager.GetString("settingAppointCategoryTitle", resourceCulture);
            }
        }
        
        internal static string settingContactCatPrompt {
            get {
                return ResourceManager.GetString("settingContactCatPrompt", resourceCulture);
            }
        }
        
        internal static string settingContactCatTitle {
            get {
                return ResourceManager.GetString("settingContactCatTitle", resourceCulture);
            }
        }
        
        internal static string settingContactTypePrompt {
            get {
                return ResourceManager.GetString("settingContactTypePrompt", resourceCulture);
            }
        }
        
        internal static string settingContactTypeTitle {
            get {
                return ResourceManager.GetString("settingContactTypeTitle", resourceCulture);
            }
        }
        
        internal static string settingCustomDataTypePrompt {
            get {
                return ResourceManager.GetString("settingCustomDataTypePrompt", resourceCulture);
            }
        }
        
        internal static string settingCustomDataTypeTitle {
            get {
                return ResourceManager.GetString("settingCustomDataTypeTitle", resourceCulture);
            }
        }
        
        internal static string settingDocCatPrompt {
            get {
                return ResourceManager.GetString("settingDocCatPrompt", resourceCulture);
            }
        }
        
        internal static string settingDocCatTitle {
            get {
                return ResourceManager.GetString("settingDocCatTitle", resourceCulture);
            }
        }
        
        internal static string settingInUse {
            get {
                return ResourceManager.GetString("settingInUse", resourceCulture);
            }
        }
        
        internal static string settingNameDuplicate {
            get {
                return ResourceManager.GetString("settingNameDuplicate", resourceCulture);
            }
        }
        
        internal static string settingNameEmpty {
            get {
                return ResourceManager.GetString("settingNameEmpty", resourceCulture);
            }
        }
        
        internal static string settingProcessStatusPrompt {
            get {
                return ResourceManager.GetString("settingProcessStatusPrompt", resourceCulture);
            }
        }
        
        internal static string settingProcessStatusTitle {
            get {
                return ResourceManager.GetString("settingProcessStatusTitle", resourceCulture);
            }
        }
        
        internal static string stupAppointments {
            get {
                return ResourceManager.GetString("stupAppointments", resourceCulture);
            }
        }
        
        internal static string stupCategories {
            get {
                return ResourceManager.GetString("stupCategories", resourceCulture);
            }
        }
        
        internal static string stupContacts {
            get {
                return ResourceManager.GetString("stupContacts", resourceCulture);
            }
        }
        
        internal static string stupNewDocuments {
            get {
                return ResourceManager.GetString("stupNewDocuments", resourceCulture);
            }
        }
        
        internal static string stupNothing {
            get {
                return ResourceManager.GetString("stupNothing", resourceCulture);
            }
        }
        
        internal static string stupProcesses {
            get {
                return ResourceManager.GetString("stupProcesses", resourceCulture);
            }
        }
        
        internal static string stupUpcomingProcs {
            get {
                return ResourceManager.GetString("stupUpcomingProcs", resourceCulture);
            }
        }
        
        internal static string updaterFinished {
            get {
                return ResourceManager.GetString("updaterFinished", resourceCulture);
            }
        }
        
        internal static string updaterInsufficientUpdates {
            get {
                return ResourceManager.GetString("updaterInsufficientUpdates", resourceCulture);
            }
        }
        
        internal static string updaterIntProblem {
            get {
                return ResourceManager.GetString("updaterIntProblem", resourceCulture);
            }
        }
        
        internal static string updaterItemFinished {
            get {
                return ResourceManager.GetString("updaterItemFinished", resourceCulture);
            }
        }
        
        internal static string updaterItemRunning {
            get {
                return ResourceManager.GetString("updaterItemRunning", resourceCulture);
            }
        }
        
        internal static string updaterNoDownloadLink {
            get {
                return ResourceManager.GetString("updaterNoDownloadLink", resourceCulture);
            }
        }
        
        internal static string updaterWorkerBusy {
            get {
                return ResourceManager.GetString("updaterWorkerBusy", resourceCulture);
            }
        }
        
        internal static string userAskDeleteContact {
            get {
                return ResourceManager.GetString("userAskDeleteContact", resourceCulture);
            }
        }
        
        internal static string usernameDuplicate {
            get {
                return ResourceManager.GetString("usernameDuplicate", resourceCulture);
            }
        }
        
        internal static string usernameMandatory {
            get {
                return ResourceManager.GetString("usernameMandatory", resourceCulture);
            }
        }
        
        internal static string userPassChanged {
            get {
                return ResourceManager.GetString("userPassChanged", resourceCulture);
            }
        }
        
        internal static string workerBusy {
            get {
                return ResourceManager.GetString("workerBusy", resourceCulture);
            }
        }
        
        internal static string workflow {
            get {
                return ResourceManager.GetString("workflow", resourceCulture);
            }
        }
        
        internal static string workflowsTitle {
            get {
                return ResourceManager.GetString("workflowsTitle", resourceCulture);
            }
        }
    }
}
