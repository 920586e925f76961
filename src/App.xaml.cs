using System.Windows;

namespace Futuristic_Seven_Segment_Time_Display
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
