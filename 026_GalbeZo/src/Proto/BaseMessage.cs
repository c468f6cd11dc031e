/*
 * Static holder in the Proto namespace with no extensions: RegisterAllExtensions adds nothing and
 * Descriptor stays null. It is a different type from the global-namespace BaseMessage message that
 * Parameter builds and parses.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;

namespace Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class BaseMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    static BaseMessage() {
      Descriptor = null;
    }
  }
}
