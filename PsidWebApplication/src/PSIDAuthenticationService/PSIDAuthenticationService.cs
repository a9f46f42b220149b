namespace PsidWebApplication.PSIDAuthenticationService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://brirotro.com/ws/authentication")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    public enum ReplyCode {
        
        /// <remarks/>
        Accept,
        
        /// <remarks/>
        Reject,
        
        /// <remarks/>
        Challenge,

        /// <remarks/>
        RejectChallenge,
        
        /// <remarks/>
        Error,
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetMethodsCompletedEventHandler(object sender, GetMethodsCompletedEventArgs e);
}
