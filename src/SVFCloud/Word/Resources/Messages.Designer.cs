namespace SVFCloud.Word.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
           
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SVFCloud.Word.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have not activate the application. Please activate the application..
        /// </summary>
        public static string DIALOG_TEXT_ACTIVATION_REQUIRED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ACTIVATION_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation succeeded. You can use the application during {0} days..
        /// </summary>
        public static string DIALOG_TEXT_ACTIVATION_SUCCEEDED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ACTIVATION_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exist the item(s) in selected range..
        /// </summary>
        public static string DIALOG_TEXT_ADD_ITEM_IN_RANGE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ADD_ITEM_IN_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The application has been activated..
        /// </summary>
        public static string DIALOG_TEXT_ALREADY_ACTIVATED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ALREADY_ACTIVATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is already exist List. Do you want to overwrite it?.
        /// </summary>
        public static string DIALOG_TEXT_ALREADY_EXIST_LIST {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ALREADY_EXIST_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is already exist Table. Do you want to overwrite it?.
        /// </summary>
        public static string DIALOG_TEXT_ALREADY_EXIST_TABLE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ALREADY_EXIST_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Already logged in..
        /// </summary>
        public static string DIALOG_TEXT_ALREADY_LOGIN {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ALREADY_LOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have already logged out..
        /// </summary>
        public static string DIALOG_TEXT_ALREADY_LOGOUT {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ALREADY_LOGOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session is cancelled. Do you want to relogin?.
        /// </summary>
        public static string DIALOG_TEXT_ASK_RELOGIN {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ASK_RELOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation cannot be used in the salesforce version..
        /// </summary>
        public static string DIALOG_TEXT_CANNOT_USED_SFDC_OPERATION {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_CANNOT_USED_SFDC_OPERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exist overlapped item(s)  on the selected range..
        /// </summary>
        public static string DIALOG_TEXT_CHANGE_ITEM_ON_SELECTION {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_CHANGE_ITEM_ON_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to clear the data in template?.
        /// </summary>
        public static string DIALOG_TEXT_CONFIRM_CLEAR_DATA {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_CONFIRM_CLEAR_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail Setting have been finished..
        /// </summary>
        public static string DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected range is part of Item. Will you change the range?.
        /// </summary>
        public static string DIALOG_TEXT_EDIT_ITEM_NEST_FIELD {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_EDIT_ITEM_NEST_FIELD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected range is unable to convert to Item..
        /// </summary>
        public static string DIALOG_TEXT_EDIT_ITEM_NOT_CONVERT {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_EDIT_ITEM_NOT_CONVERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected range is Item. You cannot edit the range..
        /// </summary>
        public static string DIALOG_TEXT_EDIT_ITEM_NOT_EDIT {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_EDIT_ITEM_NOT_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot found selected range in Item..
        /// </summary>
        public static string DIALOG_TEXT_EDIT_ITEM_NOT_FOUND {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_EDIT_ITEM_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot edit because You have not cancelled protection..
        /// </summary>
        public static string DIALOG_TEXT_EDIT_PROTECTION {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_EDIT_PROTECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation failed..
        /// </summary>
        public static string DIALOG_TEXT_ERR_ACTIVATION_FAILED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_ACTIVATION_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected range is exist on another Sheet. Please check the document..
        /// </summary>
        public static string DIALOG_TEXT_ERR_DEFERENT_SHEET {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_DEFERENT_SHEET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot detail save. Because cannot find Parent Id..
        /// </summary>
        public static string DIALOG_TEXT_ERR_DETAIL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings URL for administration page was wrong.
        ///Please check the settings..
        /// </summary>
        public static string DIALOG_TEXT_ERR_ILLEGAL_ADMIN_PAGE_URL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_ILLEGAL_ADMIN_PAGE_URL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot import Layout..
        /// </summary>
        public static string DIALOG_TEXT_ERR_IMPORT_FAILED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_IMPORT_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid session is detected..
        /// </summary>
        public static string DIALOG_TEXT_ERR_INVALID_SESSION {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_INVALID_SESSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A Cloud field/table can only be set only one range, respectively..
        /// </summary>
        public static string DIALOG_TEXT_ERR_MULTIPLE_RANGES {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_MULTIPLE_RANGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alert the name limit suffix number and available name have been inputted overlimit..
        /// </summary>
        public static string DIALOG_TEXT_ERR_NAME_SEQ_LIMIT_OVER {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_NAME_SEQ_LIMIT_OVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot insert because selected range is not found. Please check the settings..
        /// </summary>
        public static string DIALOG_TEXT_ERR_NO_RANGE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_NO_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document might be protected. You cannot insert..
        /// </summary>
        public static string DIALOG_TEXT_ERR_PROTECTED_BOOK {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_PROTECTED_BOOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sheet might be protected. You cannot insert..
        /// </summary>
        public static string DIALOG_TEXT_ERR_PROTECTED_SHEET {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_PROTECTED_SHEET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It might run in the Protected View. You cannot insert..
        /// </summary>
        public static string DIALOG_TEXT_ERR_PROTECTED_VIEW {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_PROTECTED_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document might be shared mode. Cannot insert data..
        /// </summary>
        public static string DIALOG_TEXT_ERR_SHARED_BOOK {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_SHARED_BOOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot load Cloud object ({0} : {1})..
        /// </summary>
        public static string DIALOG_TEXT_ERR_WEBAPI_DETAIL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_WEBAPI_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WebAPI error has been occurred..
        /// </summary>
        public static string DIALOG_TEXT_ERR_WEBAPI_GENERAL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_WEBAPI_GENERAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation restrict. Now Cloud field is in edit mode..
        /// </summary>
        public static string DIALOG_TEXT_IS_EDIT_MODE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_IS_EDIT_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log in failed..
        /// </summary>
        public static string DIALOG_TEXT_LOGIN_FAILED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_LOGIN_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log in user account is {0}..
        /// </summary>
        public static string DIALOG_TEXT_LOGIN_SUCCEEDED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_LOGIN_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log out was completed..
        /// </summary>
        public static string DIALOG_TEXT_LOGOUT {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_LOGOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the Cloud. Please check connection setting..
        /// </summary>
        public static string DIALOG_TEXT_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NETWORK_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File is not exist. Please open a document..
        /// </summary>
        public static string DIALOG_TEXT_NO_DOCUMENT {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NO_DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected range must own one Cloud Object name. Please set Cloud Object name..
        /// </summary>
        public static string DIALOG_TEXT_NO_SOBJECT_NAME {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NO_SOBJECT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server URL was cancelled. Log in is not cyclic address..
        /// </summary>
        public static string DIALOG_TEXT_NOT_CYCLIC_LOGIN_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NOT_CYCLIC_LOGIN_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot found the Cloud package. Please reinstall Cloud package..
        /// </summary>
        public static string DIALOG_TEXT_NOT_INSTALL_SVF_CLOUD_PACKAGE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NOT_INSTALL_SVF_CLOUD_PACKAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not insert Cloud Object name because the text is protruded from Selected range. Please input on inside of the range..
        /// </summary>
        public static string DIALOG_TEXT_PROTRUDE_SELECTED_RANGE {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_PROTRUDE_SELECTED_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server requires authorized account in proxy server. The user name or password are wrong. Please check the account..
        /// </summary>
        public static string DIALOG_TEXT_PROXY_AUTHENTICATION_REQUIRED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_PROXY_AUTHENTICATION_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is now logging in. Do you want to sign out current user and sign in {0}?.
        /// </summary>
        public static string DIALOG_TEXT_SUBSEQUENTLY_LOGIN {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_SUBSEQUENTLY_LOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some temporary exception has occurred. Please restart Excel app..
        /// </summary>
        public static string DIALOG_TEXT_SYSTEM_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_SYSTEM_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format checking have been stopped..
        /// </summary>
        public static string DIALOG_TEXT_VALIDATION_CANCELED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_VALIDATION_CANCELED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format checking was completed. 
        ///{0}.
        /// </summary>
        public static string DIALOG_TEXT_VALIDATION_COMPLETED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_VALIDATION_COMPLETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readonly:.
        /// </summary>
        public static string FIELD_HINTS_READONLY {
            get {
                return ResourceManager.GetString("FIELD_HINTS_READONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required:.
        /// </summary>
        public static string FIELD_HINTS_REQUIRED {
            get {
                return ResourceManager.GetString("FIELD_HINTS_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail Object.
        /// </summary>
        public static string FIELD_LABEL_DETAIL_OBJECT {
            get {
                return ResourceManager.GetString("FIELD_LABEL_DETAIL_OBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add {0}.
        /// </summary>
        public static string ITEM_TEXT_ADD {
            get {
                return ResourceManager.GetString("ITEM_TEXT_ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot add Field..
        /// </summary>
        public static string ITEM_TEXT_ADD_FIELD_REJECT {
            get {
                return ResourceManager.GetString("ITEM_TEXT_ADD_FIELD_REJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change to {0}.
        /// </summary>
        public static string ITEM_TEXT_CHANGE_TO {
            get {
                return ResourceManager.GetString("ITEM_TEXT_CHANGE_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to /Item.
        /// </summary>
        public static string ITEM_TEXT_PARSE_INCLUDE_FIELD {
            get {
                return ResourceManager.GetString("ITEM_TEXT_PARSE_INCLUDE_FIELD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Correction Level : H.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_h {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_h", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Correction Level : L.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_l {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_l", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Correction Level : M.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_m {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Correction Level : Q.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_q {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_q", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version : Auto.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_QR_VERSION_0 {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_QR_VERSION_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : codabar.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_codabar {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_codabar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : code39.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_code39 {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_code39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : ean13.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_ean13 {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_ean13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : ean8.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_ean8 {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_ean8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : itf.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_itf {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_itf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode Style : qr-model-2.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BARCODE_SYMBOL_qr_model2 {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BARCODE_SYMBOL_qr_model2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boolean.
        /// </summary>
        public static string ITEM_TEXT_TYPE_BOOLEAN {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_BOOLEAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string ITEM_TEXT_TYPE_DATE {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string ITEM_TEXT_TYPE_IMAGE {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_IMAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        public static string ITEM_TEXT_TYPE_ITEM {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List.
        /// </summary>
        public static string ITEM_TEXT_TYPE_LIST {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string ITEM_TEXT_TYPE_NUMBER {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string ITEM_TEXT_TYPE_TEXT {
            get {
                return ResourceManager.GetString("ITEM_TEXT_TYPE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to /Page Count.
        /// </summary>
        public static string LABEL_SUFFIX_NAME {
            get {
                return ResourceManager.GetString("LABEL_SUFFIX_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual Input of Range.
        /// </summary>
        public static string RANGE_INPUTBOX_LABEL {
            get {
                return ResourceManager.GetString("RANGE_INPUTBOX_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Designate the Range..
        /// </summary>
        public static string RANGE_INPUTBOX_MESSAGE {
            get {
                return ResourceManager.GetString("RANGE_INPUTBOX_MESSAGE", resourceCulture);
            }
        }
        
        public static string RELEASE_NOTES_URL {
            get {
                return ResourceManager.GetString("RELEASE_NOTES_URL", resourceCulture);
            }
        }
        
        public static string SUPPORT_URL {
            get {
                return ResourceManager.GetString("SUPPORT_URL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot load data  (Retry)....
        /// </summary>
        public static string TREEVIEW_NODE_LOAD_ERROR_TEXT {
            get {
                return ResourceManager.GetString("TREEVIEW_NODE_LOAD_ERROR_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting items now....
        /// </summary>
        public static string TREEVIEW_NODE_LOADING_TEXT {
            get {
                return ResourceManager.GetString("TREEVIEW_NODE_LOADING_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}{1}/{2}.
        /// </summary>
        public static string VALIDATION_ERROR_CHARACTER_LIMIT {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_CHARACTER_LIMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}The value must integer..
        /// </summary>
        public static string VALIDATION_ERROR_FORMAT_INTEGER {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_FORMAT_INTEGER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}The value is illegal..
        /// </summary>
        public static string VALIDATION_ERROR_ILLEGAL_VALUE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_ILLEGAL_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}The value must be zero or more..
        /// </summary>
        public static string VALIDATION_ERROR_IMAGE_INDEX_VALUE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_IMAGE_INDEX_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}The specified name does not exist..
        /// </summary>
        public static string VALIDATION_ERROR_NAME_DOES_NOT_EXIST {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NAME_DOES_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}No field tag..
        /// </summary>
        public static string VALIDATION_ERROR_NO_FIELD_TAG {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NO_FIELD_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is not set the value..
        /// </summary>
        public static string VALIDATION_ERROR_NON_SETTING_VALUE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NON_SETTING_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}The value of the element interval is not empty..
        /// </summary>
        public static string VALIDATION_ERROR_NOT_EMPTY_ELEMENT_TAG {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NOT_EMPTY_ELEMENT_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Does not match the range of List..
        /// </summary>
        public static string VALIDATION_ERROR_NOT_MATCH_LIST_RANGE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NOT_MATCH_LIST_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is not allowed within the Cloud object only tags..
        /// </summary>
        public static string VALIDATION_ERROR_NOT_TAG_ONLY {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NOT_TAG_ONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is not unique attribute..
        /// </summary>
        public static string VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Not unique tag..
        /// </summary>
        public static string VALIDATION_ERROR_NOT_UNIQUE_TAG {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_NOT_UNIQUE_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is out of the range of enumeration..
        /// </summary>
        public static string VALIDATION_ERROR_OUT_OF_RANGE_ENUM {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_OUT_OF_RANGE_ENUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}value out of range ({1} to {2})..
        /// </summary>
        public static string VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Overflow..
        /// </summary>
        public static string VALIDATION_ERROR_OVERFLOW {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_OVERFLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is %.
        /// </summary>
        public static string VALIDATION_ERROR_PERCENT_FORMAT {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_PERCENT_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exist the item(s) that does not fit selected range.
        ///{0}.
        /// </summary>
        public static string VALIDATION_ERROR_PROTRUDE_SELECTED_RANGE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_PROTRUDE_SELECTED_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}value required..
        /// </summary>
        public static string VALIDATION_ERROR_REQUIRED {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Please set the range..
        /// </summary>
        public static string VALIDATION_ERROR_REQUIRED_RANGE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_REQUIRED_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Has been one already defined..
        /// </summary>
        public static string VALIDATION_ERROR_TAG_HAS_BEEN_DUPLICATED {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_TAG_HAS_BEEN_DUPLICATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Unknown attribute..
        /// </summary>
        public static string VALIDATION_ERROR_UNKNOWN_ATTRIBUTE {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_UNKNOWN_ATTRIBUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}Is not the option..
        /// </summary>
        public static string VALIDATION_ERROR_VALUE_OPTION {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_VALUE_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}XML structure is incorrect .
        /// </summary>
        public static string VALIDATION_ERROR_XML_EXCEPTION {
            get {
                return ResourceManager.GetString("VALIDATION_ERROR_XML_EXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item(s) are not specified in the settings.
        ///{0}.
        /// </summary>
        public static string VALIDATION_RESULT_FORMAT_EXTRA {
            get {
                return ResourceManager.GetString("VALIDATION_RESULT_FORMAT_EXTRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        ///{0}.
        /// </summary>
        public static string VALIDATION_RESULT_FORMAT_NAME {
            get {
                return ResourceManager.GetString("VALIDATION_RESULT_FORMAT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format checking is canceling..
        /// </summary>
        public static string WAITDIALOG_LABEL_TEXT_CANCELING {
            get {
                return ResourceManager.GetString("WAITDIALOG_LABEL_TEXT_CANCELING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm Name.
        /// </summary>
        public static string WAITDIALOG_PROGRESS_TEXT {
            get {
                return ResourceManager.GetString("WAITDIALOG_PROGRESS_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirming..
        /// </summary>
        public static string WAITDIALOG_STATUS_TEXT_WAIT {
            get {
                return ResourceManager.GetString("WAITDIALOG_STATUS_TEXT_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait. Format checking is processing..
        /// </summary>
        public static string WAITDIALOG_TEXT_PROCESSING_CHECK_NAME {
            get {
                return ResourceManager.GetString("WAITDIALOG_TEXT_PROCESSING_CHECK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait. Format checking is processing..
        /// </summary>
        public static string WAITDIALOG_TEXT_PROCESSING_ERROR_CHECK {
            get {
                return ResourceManager.GetString("WAITDIALOG_TEXT_PROCESSING_ERROR_CHECK", resourceCulture);
            }
        }
    }
}
