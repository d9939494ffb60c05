using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RemDisplay {
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window {
        // Don't update PWR and SWR data if not received after 'timeout' event ticks (100msec each)
        const int timeout = 100;

        /// <summary>
        /// DispatcherTimer ticks on the UI thread, so the tick handler may touch the labels and
        /// bars directly.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer1;    // Timer to update status
        System.IO.Ports.SerialPort port;                    // ComPort Object
        /// <summary>
        /// Counts ticks since the last PWR line; reset to zero in ProcessData and held at timeout
        /// once reached.
        /// </summary>
        int toPwr;                                          // Timeout variable for PWR
        int toSwr;                                          // Timeout variable for SWR
        bool warning = false;                               // Display ComPort error only once
        double powerbar;                                    // PWR data for progress bar
        double swrbar;                                      // SWR data for progress bar
        string rxbuf = "";                                  // Buffer for received data
        /// <summary>
        /// Holds the last ten PWR values, oldest at index 0; at one line per 100 msec that covers
        /// about a second.
        /// </summary>
        double[] pwrBuf = new double[10];                   // Buffer for the latest PWR data second
        string inifile = "RemDisplay.ini";                  // Info to save last ComPort setting
        string power = "";                                  // Latest PWR text received
        string swr = "";                                    // Latest SWR text received

        public Window1() {
            InitializeComponent();

            // Reopen previously used COM Port
            try {
                // A missing or unreadable file throws into the empty catch below, leaving the XAML
                // default of COM1 selected.
                var tr = new System.IO.StreamReader(inifile);
                var comport = tr.ReadLine();
                tr.Close();

                foreach (ComboBoxItem t in cbComPort.Items) {
                    // Only an exact match to an item's text is applied, so an unknown port name
                    // keeps the default.
                    if (t.Content.ToString() == comport) {
                        cbComPort.SelectedItem = t;
                        break;
                    }
                }

            }
            catch { } // Ignore Errors

            // set to receive timer events every 100msec
            timer1 = new DispatcherTimer();
            // TimeSpan ticks are 100 ns each, so 1,000,000 ticks is 100 msec; with timeout 100 the
            // display clears after 10 seconds.
            timer1.Interval = new TimeSpan(1000000);    // 100 msecs
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start();
        }
    }
} // namespace
