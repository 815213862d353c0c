/*
 * Takes a screenshot of every monitor and shows each one as a full-screen overlay on which the
 * user picks a region. CaptureScreen creates a ScreenView and a ScreenViewModel per screen through
 * the factory, paints the screenshot as the window background, remembers the window in _views and
 * shows it. A RegionCapturedMessage from any overlay closes every remembered window. DeleteObject
 * is shared with ScreenView so that both can free GDI bitmaps after converting them to WPF images.
 */
using SelraLia.Core;
using SelraLia.Core.Common;
using SelraLia.Core.Model;
using SelraLia.Core.Messages;
using SelraLia.Modules.Captures.View;
using SelraLia.Modules.Captures.ViewModel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SelraLia.Modules.Captures.Common {
    public class CaptureManager {
        private readonly IMessageBus _messageBus;
        private readonly IFactory _factory;

        /// <summary>
        /// Holds the overlays opened by CaptureScreen until the next RegionCapturedMessage. If
        /// CaptureScreen runs twice before a message arrives, both sets accumulate here and then
        /// close together.
        /// </summary>
        List<ScreenView> _views = new List<ScreenView>();

        /// <summary>
        /// Frees a GDI handle such as the one that Bitmap.GetHbitmap returns.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        public CaptureManager(IMessageBus messageBus, IFactory factory) {
            _messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));

            // One message from OK, Edit, Cancel or Escape on any monitor closes every overlay in
            // the list and empties it.
            messageBus.Subscribe<RegionCapturedMessage>((msg)=> {
                _views.ForEach((v) => {
                    v.Close();
                });
                _views.Clear();
            });
        }

        public void CaptureScreen() {
            // Bounds are in virtual-screen pixels. For example, a second monitor right of a
            // 1920-wide primary has X = 1920, so its overlay gets Left = 1920.
            foreach (var screen in System.Windows.Forms.Screen.AllScreens) {
                var screenView = _factory.Create<ScreenView>();
                screenView.Left = screen.Bounds.X;
                screenView.Top = screen.Bounds.Top;
                screenView.Width = screen.Bounds.Width;
                screenView.Height = screen.Bounds.Height;
                // The screenshot is taken before Show, so this overlay never appears in its own
                // image.
                screenView.Layout.Background = new System.Windows.Media.ImageBrush(captureScreenRegion(screen.Bounds));
                // Each overlay gets its own view model, so each one holds a separate Capture.
                screenView.DataContext = _factory.Create<ScreenViewModel>();

                _views.Add(screenView);

                screenView.Show();
            }
        }

        /// <summary>
        /// Copies the screen pixels inside rect into a 32bpp ARGB bitmap, then turns them into a
        /// WPF BitmapSource through an HBITMAP. GetHbitmap creates a separate GDI object that
        /// disposing the Bitmap does not release, so the finally block deletes it even if the
        /// conversion throws.
        /// </summary>
        private static BitmapSource captureScreenRegion(
        System.Drawing.Rectangle rect) {

            using (var bmp = new System.Drawing.Bitmap(
                      rect.Width, rect.Height,
                      System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics gfx =
                            System.Drawing.Graphics.FromImage(bmp))
                {
                    // The source is the screen point (rect.X, rect.Y) and the destination is
                    // bitmap origin 0,0. For example, bounds (1920,0,1280,1024) fill a 1280×1024
                    // bitmap.
                    gfx.CopyFromScreen(rect.X, rect.Y,
                                       0, 0,
                                       bmp.Size);

                    var hBitmap = bmp.GetHbitmap();
                    try {
                        return (Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            System.Windows.Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                    }
                    finally {
                        DeleteObject(hBitmap);
                    }
                }
            }
        }
    }
}
