/*
 * Declares the extension that attaches a string payload to a BaseMessage, and registers it so a
 * parser given the registry recognizes it. Parameter registers it along with the other five before
 * each parse.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class StringMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.StringMessage.StringMessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 100, or it will not find the string payload.
    /// </summary>
    public const int StringMessageExtFieldNumber = 100;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::StringMessage> StringMessageExt;
    #endregion
    static StringMessage() {
      Descriptor = null;
      // Binds field 100 of the global BaseMessage to a nested global StringMessage, stored as a
      // message-typed field.
      StringMessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::StringMessage>(
          "StringMessage_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::StringMessage.DefaultInstance, 
          null, 
          StringMessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
