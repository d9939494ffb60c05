using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RemDisplay {
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window {
        ///////////////////////////////////////////////////////////////////////////////
        // Timer1 event tick - 100msec, check timeout on PWR and SWR
        // If no data received for 10.0secs, clear the display
        ///////////////////////////////////////////////////////////////////////////////
        private void timer1_Tick(object sender, EventArgs e) {
            // A port set to null by a selection change is rebuilt here on the next tick, using the
            // newly selected name.
            if (port == null || !port.IsOpen) {
                // Reopen The Port
                port = new System.IO.Ports.SerialPort(cbComPort.SelectionBoxItem.ToString(), 9600);
                port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived);
                // Partial text and old power peaks from the previous port must not mix with the
                // new stream.
                rxbuf = "";
                for (int i = 0; i < 10; i++) pwrBuf[i] = 0;

                try {
                    port.Open();
                }
                catch (Exception e1) {
                    // Failed opens are retried every tick, so the message is shown only once until
                    // the user picks another port.
                    // The flag is set before the modal box, whose message loop keeps the timer ticking.
                    if (warning == false) {
                        warning = true;
                        MessageBox.Show(e1.Message, "Error");
                    }
                }
            }

            // Check if no new POWER data is received in last 10secs
            if (toPwr++ >= timeout) {
                // Holding the counter at timeout stops it from growing and wrapping during a long
                // silence.
                toPwr = timeout;
                lbPwr.Content = "???";
                barPwr.Value = 0;
            }
            else {
                lbPwr.Content = power;
                barPwr.Value = powerbar;
            }

            // Check if no new SWR data is received in last 10secs
            if (toSwr++ >= timeout) {
                toSwr = timeout;
                lbSwr.Content = "???";
                barSwr.Value = 0;
            }
            else {
                lbSwr.Content = swr;
                barSwr.Value = swrbar;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////
        // ComPort selection changed - close the port so the timer reopens the new one
        ///////////////////////////////////////////////////////////////////////////////
        private void cbComPort_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Re-arms the open-error message so a failure on the newly chosen port is reported.
            warning = false;
            if (port != null) {
                if (port.IsOpen) {
                    port.Close();
                }
                port = null;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////
        // Window closing - close the port and save the ComPort setting
        ///////////////////////////////////////////////////////////////////////////////
        private void Window_Closing(object sender, CancelEventArgs e) {
            if (port != null) {
                if (port.IsOpen) {
                    port.Close();
                }
                port = null;
            }

            try {
                // Relative path, so the file is read and written in the working directory of each
                // run.
                var tw = new System.IO.StreamWriter(inifile);
                tw.WriteLine(cbComPort.SelectionBoxItem.ToString());
                tw.Close();
            }
            catch { } // Ignore Errors
        }
    }
} // namespace
