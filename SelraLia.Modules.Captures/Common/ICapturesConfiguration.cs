/*
 * Captures settings: a hotkey value and the external program path used by the Edit command.
 */
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Model;

namespace SelraLia.Modules.Captures.Common {
    public interface ICapturesConfiguration  {

        HotKeyInfo CapturesHotkey { get; set; }

        string EditApplicationPath { get; set; }
    }
}
