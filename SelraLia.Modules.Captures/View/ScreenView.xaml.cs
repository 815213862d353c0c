/*
 * A full-screen overlay for one monitor, on which the user drags a rectangle over the frozen
 * screenshot. A left press records the anchor. Moves normalise the drag into rctCaptureRegion and
 * mirror it onto rctSelection. The release crops the background image to that rectangle into
 * ViewModel.Capture and centres the toolbar. A press while the toolbar is shown only hides it.
 * Escape sends RegionCapturedMessage, which makes CaptureManager close every overlay. ViewModel
 * must already be the DataContext when the button is released, because it is dereferenced there.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using SelraLia.Core.Messages;
using SelraLia.Modules.Captures.Common;
using SelraLia.Modules.Captures.ViewModel;

namespace SelraLia.Modules.Captures.View {
    public partial class ScreenView : Window {
        private readonly IMessageBus _messageBus;

        /// <summary>
        /// The drag anchor: the window position where the left button went down, truncated to whole
        /// units.
        /// </summary>
        System.Drawing.Point _position = new System.Drawing.Point();
        /// <summary>
        /// Stays true from a selecting press until the next press. While it is false, moves and
        /// releases are ignored.
        /// </summary>
        bool _isCapturing = false;
        /// <summary>
        /// Set after a non-empty capture shows the toolbar, so the next press only dismisses the
        /// toolbar.
        /// </summary>
        bool _isToolBarOpened = false;

        public ScreenView(IMessageBus messageBus) {
            _messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));

            InitializeComponent();

            // The geometry is sized in Loaded because ActualWidth and ActualHeight are zero before
            // the first layout pass.
            Loaded += (_, __) => createGeometry();
        }

        public ScreenViewModel ViewModel => DataContext as ScreenViewModel;

        private void Layout_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var currentPoint = e.GetPosition(this);

            _position.X = (int)currentPoint.X;
            _position.Y = (int)currentPoint.Y;

            _isCapturing = true;

            // A press that dismisses the toolbar clears _isCapturing, so the following drag and
            // release do nothing and the previous Capture stays in the view model.
            if (_isToolBarOpened) {
                ToolBar.Visibility = Visibility.Hidden;
                _isToolBarOpened = false;
                _isCapturing = false;
            }
            else {
                // A new selection starts empty, so a release with no drag captures nothing.
                rctCaptureRegion.Rect = new Rect(0, 0, 0, 0);
                refreshSelection();
            }
        }

        private void Layout_MouseMove(object sender, MouseEventArgs e) {
            // Moves without the left button held, or after a press that only dismissed the
            // toolbar, leave the selection unchanged.
            if (e.LeftButton != MouseButtonState.Pressed || !_isCapturing) {
                return;
            }

            var currentPoint = e.GetPosition(this);

            var x = _position.X;
            var y = _position.Y;
            double h = currentPoint.Y - y;
            double w = currentPoint.X - x;

            // Rect rejects negative sizes, so a drag up or left is flipped to start at the cursor.
            // For example, anchor (300,200) and cursor (100,250) give w = -200 → 200 and x = 100,
            // producing Rect(100,200,200,50).
            if (h < 0) {
                h = (int)(h * -1);
                y = (int)currentPoint.Y;
            }
            if (w < 0) {
                w = (int)(w * -1);
                x = (int)currentPoint.X;
            }

            rctCaptureRegion.Rect = new Rect(x, y, w, h);

            refreshSelection();
        }

        private void Layout_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (!_isCapturing) {
                return;
            }

            // The selection is truncated to whole pixels for System.Drawing.
            Rectangle selection = new Rectangle((int)rctCaptureRegion.Rect.X,
                                                (int)rctCaptureRegion.Rect.Y,
                                                (int)rctCaptureRegion.Rect.Width,
                                                (int)rctCaptureRegion.Rect.Height);

            // The background is the ImageBrush that CaptureManager set. Its screenshot is
            // round-tripped into a GDI+ bitmap for cropping, and that bitmap is disposed once
            // captureRegion has returned its own BitmapSource.
            var backgroundImageBrush = (ImageBrush)Layout.Background;
            BitmapSource bitmapSource = (BitmapSource)backgroundImageBrush.ImageSource;
            using (var source = bitmapFromSource(bitmapSource)) {
                ViewModel.Capture = captureRegion(source, selection);
            }

            // A click without a drag gives an empty selection and a null Capture, so no toolbar
            // appears and the user can simply drag again.
            if (ViewModel.Capture == null) {
                return;
            }

            // Centres the toolbar on the canvas. For example, a 1920-wide layout and a 400-wide
            // toolbar give Left = 760.
            System.Windows.Controls.Canvas.SetLeft(ToolBar, (int)((Layout.ActualWidth - ToolBar.ActualWidth) / 2));
            System.Windows.Controls.Canvas.SetTop(ToolBar, (int)((Layout.ActualHeight - ToolBar.ActualHeight) / 2));
            ToolBar.Visibility = Visibility.Visible;
            _isToolBarOpened = true;
        }

        /// <summary>
        /// The shadow spans the whole overlay, which covers its own monitor.
        /// </summary>
        private void createGeometry() {
            // The shadow is sized to the window after layout, and any earlier selection is reset
            // to empty.
            var w = ActualWidth;
            var h = ActualHeight;

            rctShadow.Rect = new Rect(0, 0, w, h);
            rctCaptureRegion.Rect = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Keeps the visible rctSelection rectangle at the same canvas position and size as
        /// rctCaptureRegion after every change to it.
        /// </summary>
        private void refreshSelection() {
            System.Windows.Controls.Canvas.SetLeft(rctSelection, rctCaptureRegion.Rect.X);
            System.Windows.Controls.Canvas.SetTop(rctSelection, rctCaptureRegion.Rect.Y);
            rctSelection.Width = rctCaptureRegion.Rect.Width;
            rctSelection.Height = rctCaptureRegion.Rect.Height;
        }

        /// <summary>
        /// Encodes the WPF image as a BMP into a memory stream and builds a GDI+ Bitmap from that
        /// stream.
        /// </summary>
        private Bitmap bitmapFromSource(BitmapSource bitmapsource) {
            Bitmap bitmap = null;

            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream()) {
                BmpBitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new System.Drawing.Bitmap(outStream);
            }

            return bitmap;
        }

        /// <summary>
        /// Crops by drawing the whole image shifted by the negative selection origin into a bitmap
        /// the size of the selection, so everything outside falls off. For example, selection
        /// (100,200,200,50) draws the image at (-100,-200) into a 200×50 bitmap, keeping image
        /// pixels x 100–299 and y 200–249. A zero width or height returns null instead of creating
        /// an empty bitmap.
        /// </summary>
        private static BitmapSource captureRegion(Image image, Rectangle rect) {
            if (rect.Height == 0 || rect.Width == 0) {
                return null;
            }

            Rectangle cropArea = new Rectangle() {
                X = rect.X * -1,
                Y = rect.Y * -1,
                Width = image.Width,
                Height = image.Height
            };

            using (Bitmap bmp = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb)) {
                using (Graphics gfx = Graphics.FromImage(bmp)) //create a new image on memory 
                {
                    gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    gfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    gfx.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    gfx.DrawImage(image, cropArea);

                    // Converts to WPF and releases the HBITMAP the same way as
                    // CaptureManager.captureScreenRegion.
                    var hBitmap = bmp.GetHbitmap();
                    try {
                        return (Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                    }
                    finally {
                        CaptureManager.DeleteObject(hBitmap);
                    }
                }
            }
        }


        private void Layout_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                // Escape ends the capture on every monitor, not only this one.
                _messageBus.Send<RegionCapturedMessage>();
            }
        }
    }
}
