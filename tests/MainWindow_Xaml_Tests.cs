using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Futuristic_Seven_Segment_Time_Display.Tests
{
    /// <summary>
    /// Reads MainWindow.xaml as the program ships it and checks the face that PassControls lights.
    /// </summary>
    public class MainWindow_Xaml_Tests
    {
        #region Helpers

        static readonly XNamespace Wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Digit Grids and colon Grids in the order the face reads HH:MM:SS.
        /// </summary>
        static readonly string[] Face_Order =
            { "Hours_0", "Hours_1", "HMColon", "Minutes_0", "Minutes_1", "MSColon", "Seconds_0", "Seconds_1" };

        static readonly XElement Window = XElement.Load(Path.Combine(AppContext.BaseDirectory, "MainWindow.xaml"));

        static XElement Named(string Name) =>
            Window.Descendants().Single(e => (string)e.Attribute(Xaml + "Name") == Name);

        static double[] Numbers(string Text) =>
            Text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>
        /// Bounding box (left, top, right, bottom) of a child of a face Grid, within that Grid.
        /// </summary>
        static double[] Box(XElement Shape)
        {
            if (Shape.Name == Wpf + "Polyline")
            {
                double[] P = Numbers((string)Shape.Attribute("Points"));
                var Xs = P.Where((v, i) => i % 2 == 0).ToArray();
                var Ys = P.Where((v, i) => i % 2 == 1).ToArray();
                return new[] { Xs.Min(), Ys.Min(), Xs.Max(), Ys.Max() };
            }
            double[] M = Numbers((string)Shape.Attribute("Margin"));
            return new[] { M[0], M[1], M[0] + (double)Shape.Attribute("Width"), M[1] + (double)Shape.Attribute("Height") };
        }

        #endregion

        /// <summary>
        /// P1 top, P2 upper right, P3 middle, P4 upper left, P5 lower right, P6 bottom, P7 lower left,
        /// as (column of 0 to 2, row of 0 to 4) within each digit.
        /// </summary>
        [Fact]
        public void Every_Digit_Has_Its_Seven_Segments_In_Place()
        {
            var Places = new Dictionary<int, (int Column, int Row)>
            {
                [1] = (1, 0), [2] = (2, 1), [3] = (1, 2), [4] = (0, 1), [5] = (2, 3), [6] = (1, 4), [7] = (0, 3)
            };
            foreach (string Digit in new[] { "H_0", "H_1", "M_0", "M_1", "S_0", "S_1" })
            {
                var Boxes = Places.Keys.ToDictionary(P => P, P => Box(Named(Digit + "_P_" + P)));
                double Left = Boxes.Values.Min(b => b[0]), Top = Boxes.Values.Min(b => b[1]);
                double Width = Boxes.Values.Max(b => b[2]) - Left, Height = Boxes.Values.Max(b => b[3]) - Top;
                foreach (var (Segment, b) in Boxes)
                {
                    int Column = (int)Math.Round(((b[0] + b[2]) / 2 - Left) / Width * 2);
                    int Row = (int)Math.Round(((b[1] + b[3]) / 2 - Top) / Height * 4);
                    Assert.True(Places[Segment] == (Column, Row), $"{Digit}_P_{Segment} sits at {(Column, Row)}");
                }
            }
        }

        [Fact]
        public void Digits_And_Colons_Run_Left_To_Right_Inside_The_Window()
        {
            double Previous_Right = 0;
            foreach (string Name in Face_Order)
            {
                XElement Grid = Named(Name);
                double Offset = Numbers((string)Grid.Attribute("Margin"))[0];
                var Boxes = Grid.Elements().Select(Box).ToArray();
                Assert.True(Offset + Boxes.Min(b => b[0]) >= Previous_Right, Name + " overlaps what stands left of it");
                Previous_Right = Offset + Boxes.Max(b => b[2]);
            }
            Assert.True(Previous_Right <= (double)Window.Attribute("Width"), "the face is wider than the window");
        }
    }
}
