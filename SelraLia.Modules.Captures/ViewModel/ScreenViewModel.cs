/*
 * Backs one overlay's toolbar. Capture holds the cropped image that ScreenView sets on release,
 * and three commands finish the capture. OK copies Capture to the clipboard. Edit does the same
 * and then starts the configured program if its file exists. Cancel only signals. All three send
 * RegionCapturedMessage, which closes every overlay through CaptureManager.
 */
using System;
using SelraLia.Modules.Captures.Common;
using SelraLia.Core;
using SelraLia.Core.Messages;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SelraLia.Core.Commands;
using System.Diagnostics;
using System.IO;

namespace SelraLia.Modules.Captures.ViewModel {
    public class ScreenViewModel {
        private readonly IMessageBus _messageBus;
        private readonly ICapturesConfiguration _capturesConfiguration;

        public ScreenViewModel(ICapturesConfiguration capturesConfiguration, IMessageBus messageBus) {
            _capturesConfiguration = capturesConfiguration ?? throw new ArgumentNullException(nameof(capturesConfiguration));
            _messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));

            OkCommand = new RelayCommand(() => okCommand());
            EditCommand = new RelayCommand(() => editCommand());
            CancelCommand = new RelayCommand(() => cancelCommand());
        }

        /// <summary>
        /// ScreenView sets this on every release, to null for an empty selection. The toolbar is
        /// shown only when it is non-null.
        /// </summary>
        public BitmapSource Capture { get; set; }

        public ICommand OkCommand { get; }

        void okCommand() {
            Clipboard.SetImage(this.Capture);
            _messageBus.Send<RegionCapturedMessage>();
        }

        public ICommand EditCommand { get; }

        /// <summary>
        /// Collapsed hides the Edit button and frees its space when no editor path is configured.
        /// </summary>
        public Visibility ShowEditButton {
            get {
                if (!IsEditApplicationDefined) {
                    return Visibility.Collapsed;
                }
                else {
                    return Visibility.Visible;
                }
            }
        }
        
        public bool IsEditApplicationDefined => !string.IsNullOrEmpty(_capturesConfiguration.EditApplicationPath.TrimIfNotNullOrEmpty());

        void editCommand() {
            // The clipboard is filled and the overlays are closed before the launch, so the editor
            // starts with the image ready to paste. If the file is missing, nothing starts but the
            // image stays on the clipboard.
            Clipboard.SetImage(Capture);
            _messageBus.Send<RegionCapturedMessage>();
            if (IsEditApplicationDefined && File.Exists(_capturesConfiguration.EditApplicationPath)) {
                // Disposing the Process releases only its handle; the started program keeps
                // running.
                using (Process p = new Process()) {
                    p.StartInfo.FileName = _capturesConfiguration.EditApplicationPath;
                    p.Start();
                }
            }
        }

        public ICommand CancelCommand { get; }

        void cancelCommand() {
            // Cancel closes the overlays and leaves the clipboard unchanged.
            _messageBus.Send<RegionCapturedMessage>();
        }

    }
}
