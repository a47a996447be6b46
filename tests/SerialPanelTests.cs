/*
 * Checks the driver's two serial settings panels, the port panel and the node panel, by loading
 * from and saving to a fresh store. Controls are found by name, so these tests depend on the
 * panels' control names. The store holds codes rather than the shown text: a speed of "0192" shows
 * as 19200, and the model is kept as three decimal digits.
 */
using System.Linq;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.Host;
using Xunit;

namespace BradeVel.Drivers.GARNEREX_INVS.Tests
{
	public class SerialPanelTests
	{
		[Fact]
		public void PortPanelLoadsAndSavesTheStoredCodes()
		{
			DriverControl panel = Program.Open("guiportsio", "[sio],siotype=2", "[sio],speed=0192", "[sio],parity=4", "[sio],timeout=10");
			Assert.Equal(0u, panel.UpdateData(false));
			// Siotype code "2" picks the 2-wire RS422 button, and parity code "4" picks Odd.
			Assert.Equal("19200", Driver.Get<ComboBox>(panel, "cbSpeed").Text);
			Assert.True(Driver.Get<RadioButton>(panel, "rdRS422_2").Checked);
			Assert.True(Driver.Get<RadioButton>(panel, "rdParityOdd").Checked);
			Assert.Equal("10", Driver.Get<NumericUpDown>(panel, "udTimeout").Text);

			// Speed item 4 saves as "0384", and the chosen stop and flow buttons save codes "2"
			// and "4".
			Driver.Get<ComboBox>(panel, "cbSpeed").SelectedIndex = 4;
			Driver.Get<RadioButton>(panel, "rdStop2").Checked = true;
			Driver.Get<RadioButton>(panel, "rdFlowEr").Checked = true;
			Driver.Get<NumericUpDown>(panel, "udRetry").Text = "255";
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("0384", panel.DriverAPIs["[sio],speed"]);
			Assert.Equal("2", panel.DriverAPIs["[sio],stop"]);
			Assert.Equal("4", panel.DriverAPIs["[sio],flow"]);
			Assert.Equal("255", panel.DriverAPIs["[sio],retry"]);
		}

		[Fact]
		public void OutOfRangeOrTooLongEntriesGoBackToTheLastValue()
		{
			DriverControl panel = Program.Open("guiportsio", "[sio],timeout=10", "[sio],retry=5", "[sio],txwait=7");
			panel.UpdateData(false);
			// A timeout of 200 and a retry of 1000 are refused, so the store keeps 10 and 5, while
			// a send wait of 0 is taken.
			Driver.Get<NumericUpDown>(panel, "udTimeout").Text = "200";
			Driver.Get<NumericUpDown>(panel, "udRetry").Text = "1000";
			Driver.Get<NumericUpDown>(panel, "udTxWait").Text = "0";
			panel.UpdateData(true);
			Assert.Equal("10", panel.DriverAPIs["[sio],timeout"]);
			Assert.Equal("5", panel.DriverAPIs["[sio],retry"]);
			Assert.Equal("0", panel.DriverAPIs["[sio],txwait"]);

			// A timeout of 0 is refused as well, so the timeout's lower bound lies above 0.
			Driver.Get<NumericUpDown>(panel, "udTimeout").Text = "0";
			panel.UpdateData(true);
			Assert.Equal("10", panel.DriverAPIs["[sio],timeout"]);

			// Empty or non-numeric text is not an error: the save still returns 0, and each field
			// keeps its last stored value.
			Driver.Get<NumericUpDown>(panel, "udTimeout").Text = "";
			Driver.Get<NumericUpDown>(panel, "udRetry").Text = "-";
			Driver.Get<NumericUpDown>(panel, "udTxWait").Text = "";
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("10", panel.DriverAPIs["[sio],timeout"]);
			Assert.Equal("5", panel.DriverAPIs["[sio],retry"]);
			Assert.Equal("0", panel.DriverAPIs["[sio],txwait"]);
		}

		[Fact]
		public void DefaultButtonPutsBackTheDefaults()
		{
			DriverControl panel = Program.Open("guiportsio", "[sio],speed=1152", "[sio],retry=9");
			panel.UpdateData(false);
			// The Default button resets the store to the host's defaults and reloads the panel, so
			// speed "0096" shows as 9600 and the retry count shows as 2.
			Driver.Get<Button>(panel, "bnDefault").PerformClick();
			Assert.Equal("9600", Driver.Get<ComboBox>(panel, "cbSpeed").Text);
			Assert.Equal("2", Driver.Get<NumericUpDown>(panel, "udRetry").Text);
			Assert.Equal("0096", panel.DriverAPIs["[sio],speed"]);
		}

		[Fact]
		public void NodePanelLoadsTheProductAndSeriesOfTheModelCode()
		{
			DriverControl panel = Program.Open("guimachinesio", "[node],model=5", "[node],StaNo=4");
			Assert.Equal(0u, panel.UpdateData(false));
			// Model 5 is the inverter series at index 5, and loading rewrites the stored code as
			// "005".
			Assert.Equal("Inverter", Driver.Get<ComboBox>(panel, "cbProduct").Text);
			Assert.Equal("Varispeed L7", Driver.Get<ComboBox>(panel, "cbSeries").Text);
			Assert.Equal("005", panel.DriverAPIs["[node],model"]);
			Assert.Equal("4", Driver.Get<NumericUpDown>(panel, "udSlaveAddr").Text);

			// Inverter series index 10 saves as "010".
			Driver.Get<ComboBox>(panel, "cbSeries").SelectedIndex = 10;
			Driver.Get<NumericUpDown>(panel, "udSlaveAddr").Text = "31";
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("010", panel.DriverAPIs["[node],model"]);
			Assert.Equal("31", panel.DriverAPIs["[node],StaNo"]);

			panel = Program.Open("guimachinesio", "[node],model=129");
			panel.UpdateData(false);
			// Servo codes start at 128, so model 129 is the second servo series.
			Assert.Equal("Servo", Driver.Get<ComboBox>(panel, "cbProduct").Text);
			Assert.Equal("AnalogLMotor", Driver.Get<ComboBox>(panel, "cbSeries").Text);
		}

		[Fact]
		public void ProductChangeRefillsTheSeriesWithItsFirstEntrySelected()
		{
			DriverControl panel = Program.Open("guimachinesio", "[node],model=005");
			panel.UpdateData(false);
			ComboBox series = Driver.Get<ComboBox>(panel, "cbSeries");
			// Choosing the servo product refills the series list and selects its first entry,
			// which saves as model "128".
			Driver.Get<ComboBox>(panel, "cbProduct").SelectedIndex = 1;
			Assert.Equal(new object[] { "AnalogRMotor", "AnalogLMotor" }, series.Items.Cast<object>());
			Assert.Equal(0, series.SelectedIndex);
			panel.UpdateData(true);
			Assert.Equal("128", panel.DriverAPIs["[node],model"]);

			// Switching back to the inverter product restores 11 series, from "Varispeed F7" at
			// index 0 to "GA700" at index 10.
			Driver.Get<ComboBox>(panel, "cbProduct").SelectedIndex = 0;
			Assert.Equal(11, series.Items.Count);
			Assert.Equal("Varispeed F7", series.Text);
			Assert.Equal("GA700", series.Items[10]);
		}
	}
}
