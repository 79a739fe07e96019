/*
 * Code-behind for the update prompt window. It sets a window icon on newer Windows versions and
 * keeps one shared instance reachable through a static property. It closes through its control
 * box, can be dragged by its border, and shuts down the whole application when the install button
 * is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;
using Common.Core;
using Common.UI.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ZalraDor.Updates
{
    public sealed partial class InstallUpdateWindow : AdvancedWindow
    {       
        #region Constructors
            public InstallUpdateWindow()
            {
                InitializeComponent();

                // Major version 6 and above means Windows Vista or later. A failure to load the
                // icon is ignored and leaves the default icon in place.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    try
                    {
                        var uri = new Uri(TranslateHelper._("3sYWrGN6z3z/lEpHg3jalUggFiL0UVZrF8+s0+z6l7xKJc6QmDXEq4IbcEGZwUCyqK/DDw9FAt3ZTP3sL6DJ+ZlLEHuT8m/Y"),
                                          UriKind.RelativeOrAbsolute);
                        Icon = BitmapFrame.Create(uri);
                    }
                    catch
                    { }
                }
            }
        #endregion

        #region Current
            /// <summary>
            /// The getter drops the stored window whenever it is not loaded, which covers both a
            /// closed window and one assigned but not yet shown, so callers get null and must
            /// create a new one.
            /// </summary>
            private static InstallUpdateWindow current;
            public static InstallUpdateWindow Current
            {
                set
                {
                    current = value;
                }
                get
                {
                    if (current == null || current.IsLoaded == false)
                    {
                        current = null;
                    }
                    return current;
                }
            }
        #endregion

        private void controlBox_CloseInvoked()
        {
            this.Close();
        }

        private void installBtn_Click(object sender, RoutedEventArgs e)
        {
            // Shutting down is the button's whole effect; no installer is started here.
            Application.Current.Shutdown();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held, which is always true inside a
            // MouseLeftButtonDown handler.
            this.DragMove();
        }
    }
}
