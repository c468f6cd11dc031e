/*
 * Declares the extension that attaches a double payload to a BaseMessage, and registers it so a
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
  public static class DoubleMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.DoubleMessage.DoubleMessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 105, or it will not find the double payload.
    /// </summary>
    public const int DoubleMessageExtFieldNumber = 105;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::DoubleMessage> DoubleMessageExt;
    #endregion
    static DoubleMessage() {
      Descriptor = null;
      // Binds field 105 of the global BaseMessage to a nested global DoubleMessage, stored as a
      // message-typed field.
      DoubleMessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::DoubleMessage>(
          "DoubleMessage_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::DoubleMessage.DefaultInstance, 
          null, 
          DoubleMessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
