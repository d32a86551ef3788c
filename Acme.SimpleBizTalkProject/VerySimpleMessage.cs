/*
 * Declares a BizTalk message type with a single part named "part" at index 0. The attribute links
 * the type to its part type and to a schema root, and the constructor builds the part wrapper and
 * registers it with the base message.
 */
using System;
using Microsoft.XLANGs.BaseTypes;
namespace Acme.SimpleBizTalkProject
{
  [Serializable]
  [Microsoft.XLANGs.BaseTypes.MessageTypeAttribute(global::Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, global::Microsoft.XLANGs.BaseTypes.EXLangSMessageInfo.eThirdKind, @"Acme.SimpleBizTalkProject.VerySimpleMessage", new System.Type[] { typeof(global::Acme.SimpleBizTalkProject.VerySimpleMessage) }, new string[] { "part" }, new System.Type[] { typeof(global::Acme.SimpleBizTalkProject.__Acme_SimpleBizTalkProject_VerySimpleMessage__) }, 0, @"http://Acme.SimpleBizTalkProject.VerySimpleMessage#Root")]
  public sealed class __messagetype_Acme_SimpleBizTalkProject_VerySimpleMessage : Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage
  {
    public  __Acme_SimpleBizTalkProject_VerySimpleMessage__ part;
    private void __CreatePartWrappers()
    {
      // The name and index passed here must match those given to AddPart on the next line and
      // listed in the attribute.
      part = new global::Acme.SimpleBizTalkProject.__Acme_SimpleBizTalkProject_VerySimpleMessage__(this, @"part", 0);
      AddPart(@"part", 0, (Microsoft.XLANGs.BaseTypes.XLANGPart)part);
    }
    public __messagetype_Acme_SimpleBizTalkProject_VerySimpleMessage(string msgName, global::Microsoft.XLANGs.Core.Context ctx)
      : base(msgName, ctx)
    {
      // Parts are built during construction, so the part field is already set once the constructor
      // returns.
      this.__CreatePartWrappers();
    }
  }
  
  [Microsoft.XLANGs.BaseTypes.BPELExportableAttribute(false)]
  public sealed class _MODULE_PROXY_
  {
    
  }
}
