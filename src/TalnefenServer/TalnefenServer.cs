using System;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
namespace Drabera.RubiServer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CheckoutCompletedEventHandler(object sender, CheckoutCompletedEventArgs e);

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://talnefen.ir/")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    public enum MessageType
    {

        Feedback,

        Suggestion,

        Bug,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://talnefen.ir/")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    public enum ResultStatus
    {

        Succeed,

        ConnectFailure,

        RequestRejected,

        ServerError,

        LoginFailed,

        RegisterFailed,

        EmailExist,

        IllegalUse,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void SaveChangesCompletedEventHandler(object sender, SaveChangesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void SyncCompletedEventHandler(object sender, SyncCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ReportErrorCompletedEventHandler(object sender, ReportErrorCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
}
