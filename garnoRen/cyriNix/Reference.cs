namespace garnoRen.cyriNix {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class LoginAccountUserInfo {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        private string encUserNameField;
        
        private string encUserPasswordField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
        
        public string EncUserName {
            get {
                return this.encUserNameField;
            }
            set {
                this.encUserNameField = value;
            }
        }
        
        public string EncUserPassword {
            get {
                return this.encUserPasswordField;
            }
            set {
                this.encUserPasswordField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class Size {
        
        private int widthField;
        
        private int heightField;
        
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class AlertsInfo {
        
        private string messageField;
        
        private string moreInfoField;
        
        private string downloadLinkField;
        
        private string uRLField;
        
        private string defaultURLField;
        
        private Size windowSizeField;
        
        private long uniqueKeyField;
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string MoreInfo {
            get {
                return this.moreInfoField;
            }
            set {
                this.moreInfoField = value;
            }
        }
        
        public string DownloadLink {
            get {
                return this.downloadLinkField;
            }
            set {
                this.downloadLinkField = value;
            }
        }
        
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        public string DefaultURL {
            get {
                return this.defaultURLField;
            }
            set {
                this.defaultURLField = value;
            }
        }
        
        public Size WindowSize {
            get {
                return this.windowSizeField;
            }
            set {
                this.windowSizeField = value;
            }
        }
        
        public long UniqueKey {
            get {
                return this.uniqueKeyField;
            }
            set {
                this.uniqueKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class RequestPresentationDetails {
        
        private long presentationIDField;
        
        private string embedField;
        
        private string presentationUrlField;
        
        private string thumbnailField;
        
        private string passCodeField;
        
        private string guestIDField;
        
        private string typeOfuserField;
        
        private string pPTPrefixField;
        
        public long PresentationID {
            get {
                return this.presentationIDField;
            }
            set {
                this.presentationIDField = value;
            }
        }
        
        public string Embed {
            get {
                return this.embedField;
            }
            set {
                this.embedField = value;
            }
        }
        
        public string PresentationUrl {
            get {
                return this.presentationUrlField;
            }
            set {
                this.presentationUrlField = value;
            }
        }
        
        public string Thumbnail {
            get {
                return this.thumbnailField;
            }
            set {
                this.thumbnailField = value;
            }
        }
        
        public string PassCode {
            get {
                return this.passCodeField;
            }
            set {
                this.passCodeField = value;
            }
        }
        
        public string GuestID {
            get {
                return this.guestIDField;
            }
            set {
                this.guestIDField = value;
            }
        }
        
        public string TypeOfuser {
            get {
                return this.typeOfuserField;
            }
            set {
                this.typeOfuserField = value;
            }
        }
        
        public string PPTPrefix {
            get {
                return this.pPTPrefixField;
            }
            set {
                this.pPTPrefixField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class LoginAccountInfo {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class ContentDetails {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        private int presentationIDField;
        
        private string[] shareEmailIDListField;
        
        private bool sharePresentationField;
        
        private string emailMessageField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
        
        public int PresentationID {
            get {
                return this.presentationIDField;
            }
            set {
                this.presentationIDField = value;
            }
        }
        
        public string[] ShareEmailIDList {
            get {
                return this.shareEmailIDListField;
            }
            set {
                this.shareEmailIDListField = value;
            }
        }
        
        public bool SharePresentation {
            get {
                return this.sharePresentationField;
            }
            set {
                this.sharePresentationField = value;
            }
        }
        
        public string EmailMessage {
            get {
                return this.emailMessageField;
            }
            set {
                this.emailMessageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class DeletePresentation {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        private string userNameField;
        
        private string passwordField;
        
        private long presentationIDField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public long PresentationID {
            get {
                return this.presentationIDField;
            }
            set {
                this.presentationIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class GuestRequestUploadDetails {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        private string encUserNameField;
        
        private string encUserPasswordField;
        
        private string fileNameField;
        
        private string titleField;
        
        private string descriptionField;
        
        private string tagsField;
        
        private int categoryIDField;
        
        private int languageIDField;
        
        private int licenseIDField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
        
        public string EncUserName {
            get {
                return this.encUserNameField;
            }
            set {
                this.encUserNameField = value;
            }
        }
        
        public string EncUserPassword {
            get {
                return this.encUserPasswordField;
            }
            set {
                this.encUserPasswordField = value;
            }
        }
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public int CategoryID {
            get {
                return this.categoryIDField;
            }
            set {
                this.categoryIDField = value;
            }
        }
        
        public int LanguageID {
            get {
                return this.languageIDField;
            }
            set {
                this.languageIDField = value;
            }
        }
        
        public int LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class RequestUploaded {
        
        private int presentationIDField;
        
        private string presentationUniqueNameField;
        
        private string presentationUrlField;
        
        private string fTPPathField;
        
        private string fTPUserNameField;
        
        private string fTPPasswordField;
        
        private string prefixField;
        
        public int PresentationID {
            get {
                return this.presentationIDField;
            }
            set {
                this.presentationIDField = value;
            }
        }
        
        public string PresentationUniqueName {
            get {
                return this.presentationUniqueNameField;
            }
            set {
                this.presentationUniqueNameField = value;
            }
        }
        
        public string PresentationUrl {
            get {
                return this.presentationUrlField;
            }
            set {
                this.presentationUrlField = value;
            }
        }
        
        public string FTPPath {
            get {
                return this.fTPPathField;
            }
            set {
                this.fTPPathField = value;
            }
        }
        
        public string FTPUserName {
            get {
                return this.fTPUserNameField;
            }
            set {
                this.fTPUserNameField = value;
            }
        }
        
        public string FTPPassword {
            get {
                return this.fTPPasswordField;
            }
            set {
                this.fTPPasswordField = value;
            }
        }
        
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.slidehub.example/")]
    public class RequestUploadDetails {
        
        private string encAccountNameField;
        
        private string encAccountPasswordField;
        
        private int userIdField;
        
        private string fileNameField;
        
        private string titleField;
        
        private string descriptionField;
        
        private string tagsField;
        
        private string userNameField;
        
        private string emailIdField;
        
        private string twitterTokenValueField;
        
        private string twitterTokenSecretField;
        
        private string fBAccessTokenValueField;
        
        private int categoryIDField;
        
        private int languageIDField;
        
        private int channelIDField;
        
        private int licenseIDField;
        
        private System.Data.DataTable userChannelsField;
        
        private short privateUploadLimitField;
        
        private System.Nullable<bool> isPrivateField;
        
        private short isNewPrivateField;
        
        private bool allowPPTDownloadField;
        
        private bool allowPPTDownloadForPremiumField;
        
        private bool istwittField;
        
        private bool isFbField;
        
        private bool canPostToFacebookField;
        
        private bool isTwitterAutoShareOnField;
        
        private bool isFBAutoShareOnField;
        
        private byte uploadShareOptionField;
        
        private string typeOfuserField;
        
        public string EncAccountName {
            get {
                return this.encAccountNameField;
            }
            set {
                this.encAccountNameField = value;
            }
        }
        
        public string EncAccountPassword {
            get {
                return this.encAccountPasswordField;
            }
            set {
                this.encAccountPasswordField = value;
            }
        }
        
        public int UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string EmailId {
            get {
                return this.emailIdField;
            }
            set {
                this.emailIdField = value;
            }
        }
        
        public string TwitterTokenValue {
            get {
                return this.twitterTokenValueField;
            }
            set {
                this.twitterTokenValueField = value;
            }
        }
        
        public string TwitterTokenSecret {
            get {
                return this.twitterTokenSecretField;
            }
            set {
                this.twitterTokenSecretField = value;
            }
        }
        
        public string FBAccessTokenValue {
            get {
                return this.fBAccessTokenValueField;
            }
            set {
                this.fBAccessTokenValueField = value;
            }
        }
        
        public int CategoryID {
            get {
                return this.categoryIDField;
            }
            set {
                this.categoryIDField = value;
            }
        }
        
        public int LanguageID {
            get {
                return this.languageIDField;
            }
            set {
                this.languageIDField = value;
            }
        }
        
        public int ChannelID {
            get {
                return this.channelIDField;
            }
            set {
                this.channelIDField = value;
            }
        }
        
        public int LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        public System.Data.DataTable UserChannels {
            get {
                return this.userChannelsField;
            }
            set {
                this.userChannelsField = value;
            }
        }
        
        public short PrivateUploadLimit {
            get {
                return this.privateUploadLimitField;
            }
            set {
                this.privateUploadLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsPrivate {
            get {
                return this.isPrivateField;
            }
            set {
                this.isPrivateField = value;
            }
        }
        
        public short IsNewPrivate {
            get {
                return this.isNewPrivateField;
            }
            set {
                this.isNewPrivateField = value;
            }
        }
        
        public bool AllowPPTDownload {
            get {
                return this.allowPPTDownloadField;
            }
            set {
                this.allowPPTDownloadField = value;
            }
        }
        
        public bool AllowPPTDownloadForPremium {
            get {
                return this.allowPPTDownloadForPremiumField;
            }
            set {
                this.allowPPTDownloadForPremiumField = value;
            }
        }
        
        public bool Istwitt {
            get {
                return this.istwittField;
            }
            set {
                this.istwittField = value;
            }
        }
        
        public bool IsFb {
            get {
                return this.isFbField;
            }
            set {
                this.isFbField = value;
            }
        }
        
        public bool CanPostToFacebook {
            get {
                return this.canPostToFacebookField;
            }
            set {
                this.canPostToFacebookField = value;
            }
        }
        
        public bool IsTwitterAutoShareOn {
            get {
                return this.isTwitterAutoShareOnField;
            }
            set {
                this.isTwitterAutoShareOnField = value;
            }
        }
        
        public bool isFBAutoShareOn {
            get {
                return this.isFBAutoShareOnField;
            }
            set {
                this.isFBAutoShareOnField = value;
            }
        }
        
        public byte UploadShareOption {
            get {
                return this.uploadShareOptionField;
            }
            set {
                this.uploadShareOptionField = value;
            }
        }
        
        public string TypeOfuser {
            get {
                return this.typeOfuserField;
            }
            set {
                this.typeOfuserField = value;
            }
        }
    }
}
