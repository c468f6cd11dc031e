/*
 * Declares the extension that attaches a list of named values to a BaseMessage, and registers it
 * so a parser given the registry recognizes it. Parameter registers it along with the other five
 * before each parse.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class ListMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.ListMessage.ListMessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 110, or it will not find the list payload.
    /// </summary>
    public const int ListMessageExtFieldNumber = 110;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::ListMessage> ListMessageExt;
    #endregion
    static ListMessage() {
      Descriptor = null;
      // Binds field 110 of the global BaseMessage to a nested global ListMessage, stored as a
      // message-typed field.
      ListMessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::ListMessage>(
          "ListMessage_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::ListMessage.DefaultInstance, 
          null, 
          ListMessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
