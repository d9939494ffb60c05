using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RemDisplay {
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window {
        /////////////////////////////////////////////////////////////////////////////////////
        // COM Port DataReceived event processing
        /////////////////////////////////////////////////////////////////////////////////////
        private void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {
            // DataReceived runs on a worker thread; this handler only writes fields that the UI
            // timer reads later.
            try {
                int ch;

                // read all characters that's currently in the buffer and append buffer
                // When LF NOT detected, then simply do nothing but wait until the rest of line arrives.
                while (port.BytesToRead > 0 && (ch = port.ReadByte()) >= 0) {
                    // if new line detected
                    if (ch == '\n' || ch == '\r') {
                        // interpret the line received
                        ProcessData(rxbuf);
                        // CR and LF both end a line, so a CRLF pair also yields an empty line,
                        // which ProcessData drops as too short.
                        rxbuf = "";
                    }
                    else {
                        // Each byte becomes one char, so only single-byte text comes through
                        // correctly.
                        rxbuf += (char)ch;  // add to the buffer
                    }
                }
            }
            catch { }   // Ignore Errors
        }
    }
} // namespace
