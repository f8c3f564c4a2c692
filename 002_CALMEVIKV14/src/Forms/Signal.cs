using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CALMEVIK
{
    /// <summary>
    /// 各卫星载噪比柱状图（L1、L5），参与定位的卫星另色标出
    /// </summary>
    public class Signal : Form
    {
        public Chart chart_Signal;

        public Signal()
        {
            Text = "Signal";
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(400, 300);
            chart_Signal = new Chart { Dock = DockStyle.Fill };
            chart_Signal.ChartAreas.Add(new ChartArea { Name = "ChartArea1" });
            chart_Signal.Series.Add(new Series { Name = "L1", ChartType = SeriesChartType.Column, Color = Color.SteelBlue });
            chart_Signal.Series.Add(new Series { Name = "L5", ChartType = SeriesChartType.Column, Color = Color.Orange });
            Controls.Add(chart_Signal);
            FormClosing += Signal_FormClosing;
        }

        public void setValue(List<string> satelliteIds, List<int> cnoValues, List<int> usedIndexes)
        {
            setValue(satelliteIds, cnoValues, new List<int>(), usedIndexes);
        }

        public void setValue(List<string> satelliteIds, List<int> cnoL1Values, List<int> cnoL5Values, List<int> usedIndexes)
        {
            string[] ids = satelliteIds.ToArray();
            int[] cnoL1 = cnoL1Values.ToArray();
            int[] cnoL5 = cnoL5Values.ToArray();
            List<int> used = new List<int>(usedIndexes);
            MethodInvoker method = delegate
            {
                Series seriesL1 = chart_Signal.Series["L1"];
                Series seriesL5 = chart_Signal.Series["L5"];
                seriesL1.Points.Clear();
                seriesL5.Points.Clear();
                for (int i = 0; i < ids.Length; i++)
                {
                    int index = seriesL1.Points.AddXY(ids[i], i < cnoL1.Length ? cnoL1[i] : 0);
                    seriesL5.Points.AddXY(ids[i], i < cnoL5.Length ? cnoL5[i] : 0);
                    if (used.Contains(i))
                    {
                        seriesL1.Points[index].Color = Color.Green;
                    }
                }
            };
            try
            {
                Invoke(method);
            }
            catch { }
        }

        private void Signal_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Main.isExit) return;
            Hide();
            e.Cancel = true;
        }
    }
}
