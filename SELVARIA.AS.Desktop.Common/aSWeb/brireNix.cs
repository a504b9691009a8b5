namespace SELVARIA.AS.Desktop.Common.aSWeb {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Data;
    
    
    /// <summary>
    /// Client proxy of the presentation service; its address is the WZ_DSCM_aSWeb_brireNix setting.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="brireNixSoap", Namespace="http://www.presentation-host.example/")]
    public partial class brireNix : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public brireNix() {
            this.Url = global::SELVARIA.AS.Desktop.Common.Properties.Settings.Default.WZ_DSCM_aSWeb_brireNix;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.presentation-host.example/AuthenticateDesktopUser", RequestNamespace="http://www.presentation-host.example/", ResponseNamespace="http://www.presentation-host.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet AuthenticateDesktopUser(LoginAccountUserInfo objLoginAccountUserInfo) {
            object[] results = this.Invoke("AuthenticateDesktopUser", new object[] {
                        objLoginAccountUserInfo});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.presentation-host.example/GetMyContactList", RequestNamespace="http://www.presentation-host.example/", ResponseNamespace="http://www.presentation-host.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMyContactList(long presentationId, long userId) {
            object[] results = this.Invoke("GetMyContactList", new object[] {
                        presentationId,
                        userId});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.presentation-host.example/RequestUpload", RequestNamespace="http://www.presentation-host.example/", ResponseNamespace="http://www.presentation-host.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RequestUploaded RequestUpload(RequestUploadDetails objRequestUploadDetails) {
            object[] results = this.Invoke("RequestUpload", new object[] {
                        objRequestUploadDetails});
            return ((RequestUploaded)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.presentation-host.example/SharePresentation", RequestNamespace="http://www.presentation-host.example/", ResponseNamespace="http://www.presentation-host.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SharePresentation(ContentDetails objContentDetails) {
            object[] results = this.Invoke("SharePresentation", new object[] {
                        objContentDetails});
            return ((bool)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticateDesktopUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateDesktopUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
}
