/*
 * A SOAP client for an authentication web service with two operations, Authenticate and
 * GetMethods, each available as a blocking call and as an event-based asynchronous call. The
 * blocking methods pass their arguments to SoapHttpClientProtocol.Invoke and cast the first
 * element of the returned array. The async methods create a completion callback once per instance
 * and call InvokeAsync. That callback wraps the raw InvokeCompletedEventArgs in a typed event-args
 * object before raising the matching Completed event. AuthenticationReply is the XML-serialized
 * reply. The constructor reads the endpoint from project settings, and the Url and
 * UseDefaultCredentials overrides together decide when default credentials are sent.
 */
namespace PsidWebApplication.PSIDAuthenticationService {
    using System;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://brirotro.com/ws/authentication")]
    public partial class AuthenticationReply {
        
        /// <summary>
        /// Each private field backs one public property below. XmlSerializer reads and writes those
        /// public properties, so the fields hold no logic of their own.
        /// </summary>
        private ReplyCode codeField;
        
        private string replyMessageField;
        
        private string methodField;
        
        private string sessionIdField;
        
        private string usernameField;
        
        /// <remarks/>
        public ReplyCode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string ReplyMessage {
            get {
                return this.replyMessageField;
            }
            set {
                this.replyMessageField = value;
            }
        }
        
        /// <remarks/>
        public string Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        /// <remarks/>
        public string SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
        
        /// <remarks/>
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthenticationServiceSoap", Namespace="http://brirotro.com/ws/authentication")]
    public partial class AuthenticationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// These completion delegates are created on the first async call of each operation and
        /// then reused for every later call on this instance.
        /// </summary>
        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMethodsOperationCompleted;
        
        /// <summary>
        /// Records whether UseDefaultCredentials was set by a caller or automatically by the
        /// constructor. The Url setter turns default credentials off only when they were set
        /// automatically.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public AuthenticationService() {
            // The endpoint address comes from the project settings, so changing the service
            // address means changing that setting.
            this.Url = global::PsidWebApplication.Properties.Settings.Default.PsidWebApplication_PSIDAuthenticationService_AuthenticationService;
            // For an endpoint on localhost at port 1024 or above, default credentials are turned
            // on and marked as automatic. For any other endpoint the flag is marked as explicit,
            // so a later Url change never touches the credentials.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                // The UseDefaultCredentials setter on the line above has just marked the flag as
                // explicit, so it is reset afterwards. Swapping these two lines would make the
                // automatic choice look like a caller's choice.
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Default credentials are dropped only when all three conditions hold: the current
                // URL is local, the credentials were set automatically, and the new URL is not
                // local. Example: moving from localhost on port 8080 to a remote host turns them
                // off, while moving between two localhost ports keeps them.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // The base property is used so this automatic change does not mark the flag as
                    // explicitly set.
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // Any assignment through this property, even of the current value, counts as a
                // caller's choice and stops the Url setter from changing it later.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event AuthenticateCompletedEventHandler AuthenticateCompleted;
        
        /// <remarks/>
        public event GetMethodsCompletedEventHandler GetMethodsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://brirotro.com/ws/authentication/Authenticate", RequestNamespace="http://brirotro.com/ws/authentication", ResponseNamespace="http://brirotro.com/ws/authentication", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthenticationReply Authenticate(string method, string username, string password, string sessionId) {
            // Invoke sends the four values in this order as the parts of the SOAP request and
            // blocks until the reply arrives. A SOAP fault surfaces as an exception, and the typed
            // reply is element 0 of the results.
            object[] results = this.Invoke("Authenticate", new object[] {
                        method,
                        username,
                        password,
                        sessionId});
            return ((AuthenticationReply)(results[0]));
        }
        
        /// <remarks/>
        public void AuthenticateAsync(string method, string username, string password, string sessionId) {
            // This overload passes null as the user state, so the completed event carries no
            // per-call token.
            this.AuthenticateAsync(method, username, password, sessionId, null);
        }
        
        /// <remarks/>
        public void AuthenticateAsync(string method, string username, string password, string sessionId, object userState) {
            // The callback delegate is built only on the first call; later calls reuse it.
            if ((this.AuthenticateOperationCompleted == null)) {
                this.AuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            // Returns at once; the outcome arrives later through OnAuthenticateOperationCompleted.
            this.InvokeAsync("Authenticate", new object[] {
                        method,
                        username,
                        password,
                        sessionId}, this.AuthenticateOperationCompleted, userState);
        }
        
        private void OnAuthenticateOperationCompleted(object arg) {
            // With no handler attached to AuthenticateCompleted, the outcome, including any error,
            // is discarded.
            if ((this.AuthenticateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The results array, error, cancelled flag and user state are passed on unchanged.
                // The typed Result property unpacks them only when it is read.
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://brirotro.com/ws/authentication/GetMethods", RequestNamespace="http://brirotro.com/ws/authentication", ResponseNamespace="http://brirotro.com/ws/authentication", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetMethods() {
            // The operation takes no arguments, so an empty parameter array is sent. The reply's
            // first element is the string array the service returns.
            object[] results = this.Invoke("GetMethods", new object[0]);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMethodsAsync() {
            // Passes a null user state, as the Authenticate overload does.
            this.GetMethodsAsync(null);
        }
        
        /// <remarks/>
        public void GetMethodsAsync(object userState) {
            if ((this.GetMethodsOperationCompleted == null)) {
                this.GetMethodsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMethodsOperationCompleted);
            }
            // Returns at once; the outcome is delivered through OnGetMethodsOperationCompleted.
            this.InvokeAsync("GetMethods", new object[0], this.GetMethodsOperationCompleted, userState);
        }
        
        private void OnGetMethodsOperationCompleted(object arg) {
            // As with Authenticate, the outcome is discarded when no GetMethodsCompleted handler
            // is attached.
            if ((this.GetMethodsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMethodsCompleted(this, new GetMethodsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Cancels the pending async call that was started with this same userState object.
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The array is stored as it is; Result reads element 0 only when it is asked for.
            this.results = results;
        }
        
        /// <remarks/>
        public AuthenticationReply Result {
            get {
                // Reading Result throws if the call failed or was cancelled, before any cast is
                // attempted.
                this.RaiseExceptionIfNecessary();
                return ((AuthenticationReply)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMethodsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMethodsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The array is stored unchanged and unpacked only when Result is read.
            this.results = results;
        }
        
        /// <remarks/>
        public string[] Result {
            get {
                // As with Authenticate, a failed or cancelled call throws here instead of
                // returning a value.
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
}
