/*
 * Shows the current time as six seven-segment digits, each made of seven polylines whose Fill
 * switches between a lit brush and an unlit brush. The constructor places the window, sets up a
 * tray icon and fills the brushes. It then paints every digit once and starts a timer that
 * repaints only the digits that can have changed since the last tick. PassControls is the single
 * path to the display: callers give it a place name and a digit character. Mouse handlers and the
 * tray icon fade the border, drag the window, speak the time and change the background.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.Speech.Synthesis;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Forms;
using Futuristic_Seven_Segment_Time_Display.Properties;

namespace Futuristic_Seven_Segment_Time_Display
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Variables

        /// <summary>
        /// Declaring Colors For Grid
        /// </summary>
        public Color Grid_Enabled_Color = (Color)ColorConverter.ConvertFromString("Black");
        /// <summary>
        /// The two grid colors reach the screen only through their brushes, as the border
        /// background picked by the mouse wheel: Black when scrolling up, Transparent otherwise.
        /// </summary>
        public Color Grid_Disabled_Color = (Color)ColorConverter.ConvertFromString("Transparent");


        /// <summary>
        /// The colors are ARGB hex. The lit color is fully opaque and the unlit one has alpha 00,
        /// so unlit segments are invisible rather than dimmed.
        /// </summary>
        public Color SegmentEnabledColor = (Color)ColorConverter.ConvertFromString("#FF00F2FF");
        public Color SegmentDisabledColor = (Color)ColorConverter.ConvertFromString("#0000FFFF");

        /// <summary>
        /// Every segment that uses a brush shares the one instance, so setting a brush's Color
        /// later recolours every polyline that holds it.
        /// </summary>
        public SolidColorBrush Grid_Enabled_Color_Brush = new SolidColorBrush();
        public SolidColorBrush Grid_Disabled_Color_Brush = new SolidColorBrush();

        public SolidColorBrush SegmentEnabledColor_Brush = new SolidColorBrush();
        public SolidColorBrush SegmentDisabledColor_Brush = new SolidColorBrush();

        /// <summary>
        /// Declaring Declaring Strings For Calculation
        /// </summary>
        public String Seconds;
        /// <summary>
        /// Times are kept as unpadded decimal text, so values 0–9 have one character and values
        /// 10–59 have two. The start-up methods and the timer tick both overwrite them before each
        /// use.
        /// </summary>
        public String Minutes;
        public String Hours;

        /// <summary>
        /// ToCharArray replaces these arrays with arrays of length 1 or 2. Index 1 is read only
        /// after the matching number has been tested to be above 9.
        /// </summary>
        public char[] Secs = new char[2];
        public char[] Mins = new char[2];
        public char[] Hrs = new char[2];


        /// <summary>
        /// A Windows Forms tray icon hosted by this WPF window. It supplies the About/Exit menu and
        /// the click that shows the clock again after it has been faded out.
        /// </summary>
        NotifyIcon NotifyWidget = new NotifyIcon();

        #endregion

        public MainWindow()
        {
            // InitializeComponent must run first, because it sets the named polylines and
            // MainBorder that PassControls and the handlers use.
            InitializeComponent();

            Set_StartUP_Location();

            Initialize_NotifyIcon();

            // The three Initiate_*_Digits calls paint all six digits once. The timer repaints a
            // digit only when that digit rolls over, so without this first full paint a digit
            // would stay blank until it next changes.
            Initiate_Color_Schemes();
            Initiate_Hour_Digits();
            Initiate_Minutes_Digits();
            Initiate_Seconds_Digits();

            Dispatcher_Timer();
        }

        #region ---------------------------------------- Calculation Methods ---------------------------------------- 

        /// <summary>
        /// Sets the Start Up Location of the Clock.
        /// Right Upper Corner.
        /// </summary>
        private void Set_StartUP_Location()
        {
            /// 20 is the offset value which gives the
            /// space between the border and the window edge
            Left = SystemParameters.FullPrimaryScreenWidth - Width - 20;
            // Top uses the same 20-unit gap. SystemParameters and window positions are both in
            // device-independent units, so no scaling is needed.
            Top = 20;
        }

        /// <summary>
        /// Builds the tray icon with two menu items and a click handler. It is called once, from
        /// the constructor.
        /// </summary>
        private void Initialize_NotifyIcon()
        {

            NotifyWidget.Icon = Properties.Resources._7SegIcon_ico;
            NotifyWidget.ContextMenu = new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[] 
            { 
                new System.Windows.Forms.MenuItem("About", About_Show ), 
                new System.Windows.Forms.MenuItem("Exit", Close_Application )
            });

            // The icon appears in the notification area only once Visible is true.
            NotifyWidget.Visible = true;
            // Disposing the icon when the window closes takes it out of the tray.
            Closed += delegate { NotifyWidget.Dispose(); };
            
            NotifyWidget.Click += new EventHandler(NotifyWidget_Click);
        }

        /// <summary>
        /// Initiates the Color Schemes using SolidColorBrush
        /// </summary>
        private void Initiate_Color_Schemes()
        {
            // PassControls assigns these brush objects, not colors, so the segments show whatever
            // Color these brushes hold.
            Grid_Enabled_Color_Brush.Color = Grid_Enabled_Color;
            Grid_Disabled_Color_Brush.Color = Grid_Disabled_Color;
            
            SegmentDisabledColor_Brush.Color = SegmentDisabledColor;
            SegmentEnabledColor_Brush.Color = SegmentEnabledColor;
        }

        /// <summary>
        /// Sets Starting Values for Hour Section
        /// </summary>
        private void Initiate_Hour_Digits()
        {
            // Converts to 12-hour form by subtracting 12 from any hour above 12. For example, 15
            // becomes "3" and 12 stays "12", while 0 stays "0" and is shown as 00.
            Hours = System.DateTime.Now.Hour.ToString();

            if (Int32.Parse(Hours) > 12)
            {
                Hours = (Int32.Parse(Hours) - 12).ToString();
            }

            Hrs = Hours.ToCharArray();

            // Two-character hours go left to right into H_0 and H_1. A single character goes to
            // H_1 with H_0 forced to '0', so hour 3 displays as 03.
            if (Int32.Parse(Hours) > 9)
            {
                PassControls("H_0_P_1", Hrs[0]);
                PassControls("H_1_P_1", Hrs[1]);
            }
            else
            {
                PassControls("H_1_P_1", Hrs[0]);
                PassControls("H_0_P_1", '0');
            }

        }

        /// <summary>
        /// Sets Starting Values for Minute Section
        /// </summary>
        private void Initiate_Minutes_Digits()
        {
            // Uses the same split as the hours, without the 12-hour step: minute 7 gives "7" and
            // is shown as 0 in M_0 and 7 in M_1.
            Minutes = System.DateTime.Now.Minute.ToString();
            Mins = Minutes.ToCharArray();

            if (Int32.Parse(Minutes) > 9)
            {
                PassControls("M_0_P_1", Mins[0]);
                PassControls("M_1_P_1", Mins[1]);
            }
            else
            {
                PassControls("M_1_P_1", Mins[0]);
                PassControls("M_0_P_1", '0');
            }

        }

        /// <summary>
        /// Sets Starting Values for Seconds Section
        /// </summary>
        private void Initiate_Seconds_Digits()
        {
            // Seconds follow the same rule. The else branch only paints the two digits in the
            // other order, which does not change the result.
            Seconds = System.DateTime.Now.Second.ToString();
            Secs = Seconds.ToCharArray();

            if (Int32.Parse(Seconds) > 9)
            {
                PassControls("S_0_P_1", Secs[0]);
                PassControls("S_1_P_1", Secs[1]);
            }
            else
            {
                PassControls("S_0_P_1", '0');
                PassControls("S_1_P_1", Secs[0]);
            }

        }

        /// <summary>
        /// Cals PassControls method every seconds
        /// </summary>
        private void Dispatcher_Timer()
        {
            // This constructor starts the timer at once and the callback runs on the window's
            // dispatcher, so the polylines can be changed directly. Each interval runs to the start
            // of the next second, so lateness does not pile up into a skipped second. A stall of
            // over a second, or sleep, still loses ticks.
            new DispatcherTimer(TimeSpan.FromMilliseconds(1000 - System.DateTime.Now.Millisecond), DispatcherPriority.Normal, delegate (object sender, EventArgs e)
            {
                // Each tick reads the clock again instead of counting ticks, so the repainted
                // digits match the real time even when a tick is late.
                Seconds = System.DateTime.Now.Second.ToString();
                Secs = Seconds.ToCharArray();

                Minutes = System.DateTime.Now.Minute.ToString();
                Mins = Minutes.ToCharArray();

                Hours = System.DateTime.Now.Hour.ToString();
                // Applies the same 12-hour reduction as Initiate_Hour_Digits, so the hour text
                // matches what was painted at start-up.
                if (Int32.Parse(Hours) > 12)
                {
                    Hours = (Int32.Parse(Hours) - 12).ToString();
                }
                Hrs = Hours.ToCharArray();

                // Seconds 10–59: the units digit changes on every tick, but the tens digit changes
                // only when the units digit becomes '0'. At second 20, S_0 is repainted with '2';
                // at second 21, only S_1 is touched.
                if (Int32.Parse(Seconds) > 9)
                {
                    if ( Secs[1] == '0')
                    {
                        PassControls("S_0_P_1", Secs[0]);
                    }

                    PassControls("S_1_P_1", Secs[1]);
                }
                else
                {
                    // Seconds 0–9: the minute has just changed only at second 0, so only then are
                    // the minute digits, and possibly the hour digits, revisited.
                    if (Secs[0] == '0')
                    {
                        // Minutes 10–59 follow the seconds rule: minute 30 repaints M_0 with '3'
                        // and M_1 with '0', while minute 31 repaints only M_1.
                        if (Int32.Parse(Minutes) > 9)
                        {
                            if (Mins[1] == '0')
                            {
                                PassControls("M_0_P_1", Mins[0]);
                            }

                            PassControls("M_1_P_1", Mins[1]);
                        }
                        else
                        {
                            // At minute 0 the hour has just changed, so both hour digits are
                            // repainted with the start-up split. At 14:00:00, for example, Hours
                            // is "2" and the display shows 02.
                            if (Mins[0] == '0')
                            {
                                if (Int32.Parse(Hours) > 9)
                                {
                                    PassControls("H_0_P_1", Hrs[0]);
                                    PassControls("H_1_P_1", Hrs[1]);
                                }
                                else
                                {
                                    PassControls("H_1_P_1", Hrs[0]);
                                    PassControls("H_0_P_1", '0');
                                }
                            }

                            // For minutes 0–9, both minute digits are repainted each time second 0
                            // comes round. This also replaces the tens digit left over from minute
                            // 59.
                            PassControls("M_1_P_1", Mins[0]);
                            PassControls("M_0_P_1", '0');
                        }

                    }
                    // For seconds 0–9, both second digits are repainted on every tick, including
                    // the leading 0 that appears when the seconds wrap from 59 to 0.
                    PassControls("S_1_P_1", Secs[0]);
                    PassControls("S_0_P_1", '0');
                }

                ((DispatcherTimer)sender).Interval = TimeSpan.FromMilliseconds(1000 - System.DateTime.Now.Millisecond);
            }, this.Dispatcher);
        }

        /// <summary>
        /// Passes the Look for particular colors to fill 
        /// in Polylines.
        /// </summary>
        /// <param name="Place_Value"> Getting the Position
        /// Let's Suppose :  it's dealing with First Seconds Digit</param>
        /// <param name="Time_Value">Value Of the Digit it needs to Calculate</param>
        public void PassControls(String Place_Value, Char Time_Value)
        {
            // Holds the seven polylines of one digit. Every branch of the chain below assigns all
            // seven.
            Polyline P1;
            Polyline P2;
            Polyline P3;
            Polyline P4;
            Polyline P5;
            Polyline P6;
            Polyline P7;

            // Place names are compared as exact strings. Any name other than the first five falls
            // through to the last branch, which drives H_1.
            if (Place_Value == "S_0_P_1")
            {
                P1 = S_0_P_1;
                P2 = S_0_P_2;
                P3 = S_0_P_3;
                P4 = S_0_P_4;
                P5 = S_0_P_5;
                P6 = S_0_P_6;
                P7 = S_0_P_7;
            }
            else if (Place_Value == "S_1_P_1")
            {
                P1 = S_1_P_1;
                P2 = S_1_P_2;
                P3 = S_1_P_3;
                P4 = S_1_P_4;
                P5 = S_1_P_5;
                P6 = S_1_P_6;
                P7 = S_1_P_7;
            }
            else if (Place_Value == "M_0_P_1")
            {
                P1 = M_0_P_1;
                P2 = M_0_P_2;
                P3 = M_0_P_3;
                P4 = M_0_P_4;
                P5 = M_0_P_5;
                P6 = M_0_P_6;
                P7 = M_0_P_7;
            }
            else if (Place_Value == "M_1_P_1")
            {
                P1 = M_1_P_1;
                P2 = M_1_P_2;
                P3 = M_1_P_3;
                P4 = M_1_P_4;
                P5 = M_1_P_5;
                P6 = M_1_P_6;
                P7 = M_1_P_7;
            }
            else if (Place_Value == "H_0_P_1")
            {
                P1 = H_0_P_1;
                P2 = H_0_P_2;
                P3 = H_0_P_3;
                P4 = H_0_P_4;
                P5 = H_0_P_5;
                P6 = H_0_P_6;
                P7 = H_0_P_7;
            }
            else
            {
                P1 = H_1_P_1;
                P2 = H_1_P_2;
                P3 = H_1_P_3;
                P4 = H_1_P_4;
                P5 = H_1_P_5;
                P6 = H_1_P_6;
                P7 = H_1_P_7;
            }

            // Every character from '0' to '9' sets all of P1–P7. Any other character matches no
            // branch and leaves the digit as it was. P3 is unlit only for '0', '1' and '7', and
            // '1' lights only P2 and P5.
            if (Time_Value == '1')
            {
                P1.Fill = SegmentDisabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentDisabledColor_Brush;
                P4.Fill = SegmentDisabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentDisabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }
            else if (Time_Value == '2')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentDisabledColor_Brush;
                P5.Fill = SegmentDisabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentEnabledColor_Brush;
            }
            else if (Time_Value == '3')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentDisabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }
            else if (Time_Value == '4')
            {
                P1.Fill = SegmentDisabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentDisabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }
            else if (Time_Value == '5')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentDisabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }
            else if (Time_Value == '6')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentDisabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentEnabledColor_Brush;
            }
            else if (Time_Value == '7')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentDisabledColor_Brush;
                P4.Fill = SegmentDisabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentDisabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }
            else if (Time_Value == '8')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentEnabledColor_Brush;
            }

            // '9' and '0' are tested with separate ifs rather than else-if. The result is the
            // same, because one character can match only one test.
            if (Time_Value == '9')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentEnabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentDisabledColor_Brush;
            }

            if (Time_Value == '0')
            {
                P1.Fill = SegmentEnabledColor_Brush;
                P2.Fill = SegmentEnabledColor_Brush;
                P3.Fill = SegmentDisabledColor_Brush;
                P4.Fill = SegmentEnabledColor_Brush;
                P5.Fill = SegmentEnabledColor_Brush;
                P6.Fill = SegmentEnabledColor_Brush;
                P7.Fill = SegmentEnabledColor_Brush;
            }
        }


        #endregion

        #region ---------------------------------- NotifyIcon Methods ---------------------------

        private void NotifyWidget_Click(object sender, EventArgs e)
        {
            // Loops the Opacity Between 0 and 1

            if (MainBorder.Opacity == 0)
            {

                // When the border is fully faded out, its opacity animates from 0 up to 1 over 450
                // ms.
                DoubleAnimation FadeInAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromMilliseconds(450)));
                MainBorder.BeginAnimation(OpacityProperty, FadeInAnimation);
            }
            else
            {

                // When the border is visible or in the middle of a fade, opacity restarts at 0 and
                // climbs to 1, so the clock blinks out and fades back in. Activate then brings the
                // window to the front.
                DoubleAnimation FadeInAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(450)));
                MainBorder.BeginAnimation(OpacityProperty, FadeInAnimation);
                
                Activate();
            }

        }
        
        #endregion


        #region -------------------------- Events and MainWindow Specific ---------------------

        private void About_Show(object sender, EventArgs e)
        {
            // Passes the about page's address to the shell, which opens it with the system's
            // default handler.
            Process.Start("http://segmentclock.example/about");          
        }
        
        private void Close_Application(object sender, EventArgs e)
        {
            // The process ends immediately, so the tray icon is removed first.
            NotifyWidget.Dispose();
            // Ends the process with exit code 0 without closing the window in the normal way.
            Environment.Exit(0);
        }

        /// <summary>
        /// DragMove Implemented on MouseDown Eventhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held down, which this handler guarantees. It
            // returns once the button is released.
            this.DragMove();
        }

        /// <summary>
        /// Hides The Clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The fade-out starts only when opacity is exactly 1, so a right-click during a fade,
            // or while the border is hidden, does nothing. The window stays open, and clicking the
            // tray icon brings the border back.
            if (MainBorder.Opacity == 1)
            {
                DoubleAnimation FadeOutAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(450)));
                MainBorder.BeginAnimation(OpacityProperty, FadeOutAnimation);
            }
        }

        /// <summary>
        /// Speaks Out The Time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A new synthesizer is created for each double-click and disposed once it has spoken.
            // SpeakAsync returns at once, so the window stays responsive while it speaks.
            SpeechSynthesizer speaker = new SpeechSynthesizer();
            speaker.SpeakCompleted += delegate { speaker.Dispose(); };

            // Unlike the display, the spoken text uses the raw 24-hour value and unpadded minutes:
            // at 15:07 it says "Hi The Time is 15 7".
            String TimeVoice = "Hi The Time is " +
                System.DateTime.Now.Hour.ToString() + " " +
                System.DateTime.Now.Minute.ToString();

            // Volume 100 is the synthesizer's maximum. Rate -1 is just below normal speed on its
            // -10 to 10 scale.
            speaker.Volume = 100;                    
            speaker.Rate = -1;  

            speaker.SpeakAsync(TimeVoice);
        }

        /// <summary>
        /// Toggles The Background Color
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
        {          
            // Scrolling up (positive Delta) sets the black background, and scrolling down or zero
            // sets the transparent one. Each direction always sets the same brush rather than
            // toggling.
            if (e.Delta > 0)
            {                
                MainBorder.Background = Grid_Enabled_Color_Brush;               
            }
            else
            {
                MainBorder.Background = Grid_Disabled_Color_Brush;   
            }
        }
        #endregion
    }
}
