using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RemDisplay {
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window {
        //////////////////////////////////////////////////////////////////////////////////////
        // Process raw data
        //////////////////////////////////////////////////////////////////////////////////////
        private void ProcessData(string data) {
            // Data are coming in a line of 
            // Pw213.7         213.x watts
            // SWR0.7200       SWR 0.72 

            data = data.Trim();  // remove any spaces at front and back

            // Check it's at least 2 chars long
            if (data.Length < 2) return;

            // Prefixes are case-sensitive; lines that are neither "Pw" nor "SWR" are ignored.
            if (data.StartsWith("Pw")) {
                // value format 999.9W
                power = data.Substring(2);
                toPwr = 0;  // reset timeout

                // extract number so it can generate progress bar
                string num = "";
                var i = 0;
                // Takes at most 10 leading digits or dots, so "213.7W" gives "213.7"; no digits
                // makes Parse throw, leaving the bar unchanged.
                while ((i < 10) && (i < power.Length) && (((power[i] >= '0') && (power[i] <= '9')) || ((power[i] == '.')))) {
                    num += power[i++];
                }

                try {
                    var val = double.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
                    double max = 0;

                    // save latest power to buffer
                    for (i = 0; i < 9; i++) {
                        pwrBuf[i] = pwrBuf[i + 1];
                        if (pwrBuf[i] > max) max = pwrBuf[i];
                    }
                    pwrBuf[9] = val;    // save the latest

                    if (val > max) max = val;

                    // The bar shows the latest power as a percentage of the recent peak, e.g. 150
                    // against a peak of 200 gives 75.
                    powerbar = (max > 0) ? ((val / max) * 100.0) : 0;
                }
                catch { }   // If power is unable to parse, simply ignore and display as given
            }
            else if (data.StartsWith("SWR")) {
                // data format 9.999
                swr = data.Substring(3);
                toSwr = 0;  // reset timeout

                // Generate % display on swr
                try {
                    var val = double.Parse(swr, System.Globalization.CultureInfo.InvariantCulture);
                    // Maps SWR 1.0 to 0 and rises toward 100: SWR 3 gives 100 - 200/4 = 50, SWR 2
                    // gives about 33.3.
                    swrbar = (val > 1.0) ? (100.0 - (200.0 / (val + 1))) : 0;
                }
                catch {}    // If SWR is unable to parse, simply ignore and display as given
            }
        }
    }// class ends
} // namespace ends
