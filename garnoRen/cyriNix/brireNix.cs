namespace garnoRen.cyriNix {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// Client proxy of the course and passcode service; its address is the garnoRen_cyriNix_brireNix setting.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="brireNixSoap", Namespace="http://www.slidehub.example/")]
    public partial class brireNix : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public brireNix() {
            this.Url = global::garnoRen.Properties.Settings.Default.garnoRen_cyriNix_brireNix;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.slidehub.example/SavePasscode", RequestNamespace="http://www.slidehub.example/", ResponseNamespace="http://www.slidehub.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SavePasscode(string passcode, long presentationId, double days, double hours, int isPrivate) {
            object[] results = this.Invoke("SavePasscode", new object[] {
                        passcode,
                        presentationId,
                        days,
                        hours,
                        isPrivate});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.slidehub.example/GetMyCourses", RequestNamespace="http://www.slidehub.example/", ResponseNamespace="http://www.slidehub.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMyCourses(long userId) {
            object[] results = this.Invoke("GetMyCourses", new object[] {
                        userId});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.slidehub.example/GetCourseSections", RequestNamespace="http://www.slidehub.example/", ResponseNamespace="http://www.slidehub.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCourseSections(long courseId) {
            object[] results = this.Invoke("GetCourseSections", new object[] {
                        courseId});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.slidehub.example/GetCourseWeeks", RequestNamespace="http://www.slidehub.example/", ResponseNamespace="http://www.slidehub.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCourseWeeks(long courseId) {
            object[] results = this.Invoke("GetCourseWeeks", new object[] {
                        courseId});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.slidehub.example/PostToCourse", RequestNamespace="http://www.slidehub.example/", ResponseNamespace="http://www.slidehub.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostToCourse(long userId, long presentationId, long courseId, long sectionId, string title, string description) {
            object[] results = this.Invoke("PostToCourse", new object[] {
                        userId,
                        presentationId,
                        courseId,
                        sectionId,
                        title,
                        description});
            return ((bool)(results[0]));
        }
    }
}
