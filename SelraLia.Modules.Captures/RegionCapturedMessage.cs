using SelraLia.Core.Messages;

namespace SelraLia.Modules.Captures {
    /// <summary>
    /// Sent by OK, Edit, Cancel or Escape on any overlay; it closes every overlay.
    /// </summary>
    public class RegionCapturedMessage : Message {
    }
}
