/*
 * Drives the signal name dialog that the device panel's Details button opens, using Driver.Details
 * to run each step on the newest modal form. The dialog lists the model's signals as rows of
 * address, tab and name, and preselects the row matching the panel's address. Selecting a row
 * writes its address into the panel, and Cancel restores the address the dialog opened with.
 * Search steps through the rows that match a keyword and shows a message box when it finds none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using BradeVel.Host;
using Xunit;

namespace BradeVel.Drivers.GARNEREX_INVS.Tests
{
	public class SignalNameTests
	{
		static ListBox List(Form dialog)
		{
			return Driver.Get<ListBox>(dialog, "lbSignalName");
		}

		[Fact]
		public void InverterDetailsListsTheModelsWordRowsAndThePickedRowIsSaved()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guiworddevice", "[node],model=5", "dev,address=0010");
			panel.UpdateData(false);
			Driver.Details(panel, dialog =>
			{
				Assert.Equal(5, List(dialog).Items.Count);
				// Among model 5's five word rows, the row for the panel's address 0010 is
				// preselected.
				Assert.StartsWith("0010\tStatus", (string)List(dialog).SelectedItem);
				List(dialog).SelectedIndex = 4;
				Driver.Get<Button>(dialog, "btSelect").PerformClick();
			});
			// The rows come from the file named after the model's series, and model 5 is Varispeed
			// L7.
			Assert.EndsWith("SDF/Varispeed L7.sdf", panel.path);
			Assert.Equal("0021", panel.EditAddress.Text);
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("0021", panel.DriverAPIs["dev,address"]);
		}

		[Fact]
		public void CancelPutsBackTheAddressTheBitListOpenedWith()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guibitdevice", "[node],model=10", "dev,address=BR10.1");
			panel.UpdateData(false);
			string picked = null;
			Driver.Details(panel, dialog =>
			{
				Assert.Equal(6, List(dialog).Items.Count);
				Assert.StartsWith("0010.1\tZero speed", (string)List(dialog).SelectedItem);
				List(dialog).SelectedIndex = 1;
				// This is read while the dialog is still open, because selecting a row writes its
				// address into the panel before any button is pressed.
				picked = panel.EditAddress.Text;
				Driver.Get<Button>(dialog, "btCancle").PerformClick();
			});
			Assert.Equal("0001.1", picked);
			Assert.Equal("BR", panel.ComboDeviceType.Text);
			Assert.Equal("0010.1", panel.EditAddress.Text);
		}

		[Fact]
		public void SearchStepsThroughMatchesAndSaysWhenItCannot()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guiworddevice", "dev,address=0001");
			panel.UpdateData(false);
			List<int> found = new List<int>();
			List<string> boxes = new List<string>();
			Driver.Details(panel, dialog =>
			{
				TextBox keyword = Driver.Get<TextBox>(dialog, "tbSearch");
				Button search = Driver.Get<Button>(dialog, "btSearch");
				keyword.Text = "output";
				for (int i = 0; i < 3; i++)
				{
					// The third click wraps past the last match, so the searches give rows 3, 4
					// and then 3 again.
					search.PerformClick();
					found.Add(List(dialog).SelectedIndex);
				}
				keyword.Text = "";
				search.PerformClick();
				keyword.Text = "no such signal";
				search.PerformClick();
			}, box => { boxes.Add(box.Text); box.Close(); }, box => { boxes.Add(box.Text); box.Close(); });
			Assert.Equal(new int[] { 3, 4, 3 }, found);
			Assert.Equal(new string[] { "Warning", "Information" }, boxes);

			// A bit address that only one row shares by its first four characters finds that row.
			panel = (DeviceControl)Program.Open("guibitdevice", "dev,address=BR1.0");
			panel.UpdateData(false);
			Driver.Details(panel, dialog =>
			{
				Driver.Get<TextBox>(dialog, "tbSearch").Text = "0020.5";
				Driver.Get<Button>(dialog, "btSearch").PerformClick();
				found.Add(List(dialog).SelectedIndex);
			});
			// found already holds the three earlier results, so index 3 is this search's row.
			Assert.Equal(6, found[3]);
		}

		[Fact]
		public void DoubleClickOnARowSelectsItAndBelowTheRowsDoesNothing()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guiworddevice");
			panel.UpdateData(false);
			bool openAfterBlankClick = false;
			Driver.Details(panel, dialog =>
			{
				ListBox list = List(dialog);
				// OnDoubleClick is protected, so it is called by reflection, and because EventArgs
				// carries no mouse position the cursor is moved to the point under test first.
				MethodInfo doubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
				Cursor.Position = list.PointToScreen(new Point(20, list.Height - 5));
				doubleClick.Invoke(list, new object[] { EventArgs.Empty });
				openAfterBlankClick = dialog.Visible;
				list.SelectedIndex = 2;
				Cursor.Position = list.PointToScreen(Point.Round(list.GetItemRectangle(2).Location) + new Size(20, 3));
				doubleClick.Invoke(list, new object[] { EventArgs.Empty });
			});
			Assert.True(openAfterBlankClick);
			// Double-clicking row 2 writes its address, "0010", into the panel, while the double
			// click below the rows left the dialog open.
			Assert.Equal("0010", panel.EditAddress.Text);
		}

		[Fact]
		public void ResizeMovesTheButtonsAndGrowsTheList()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guiworddevice");
			panel.UpdateData(false);
			Driver.Details(panel, dialog =>
			{
				Point select = Driver.Get<Button>(dialog, "btSelect").Location;
				Point cancel = Driver.Get<Button>(dialog, "btCancle").Location;
				Size list = List(dialog).Size;
				// When the dialog grows by 100 by 60, Select moves down only, Cancel moves down
				// and right, and the list grows in both directions.
				dialog.Size += new Size(100, 60);
				Assert.Equal(select + new Size(0, 60), Driver.Get<Button>(dialog, "btSelect").Location);
				Assert.Equal(cancel + new Size(100, 60), Driver.Get<Button>(dialog, "btCancle").Location);
				Assert.Equal(list + new Size(100, 60), List(dialog).Size);
			});
		}

		[Fact]
		public void ModelWithoutAFileWarns()
		{
			foreach (string model in new string[] { "11", "130" })
			{
				DeviceControl panel = (DeviceControl)Program.Open("guiworddevice", "[node],model=" + model);
				panel.UpdateData(false);
				string box = null;
				// Models 11 and 130 have no signal file, so the first modal form is a Warning box,
				// which the step closes.
				Driver.Details(panel, form => { box = form.Text; form.Close(); });
				Assert.Equal("Warning", box);
			}
		}

		[Fact]
		public void ServoDetailsPicksDeviceAndAddressKeepingTheBit()
		{
			// Servo model 128 reads "10010.2" as device 1, address 0x10 and bit 2, and servo rows
			// show the device character with four address digits and no bit.
			DeviceControl panel = (DeviceControl)Program.Open("guibitdevice", "[node],model=128", "dev,address=10010.2");
			panel.UpdateData(false);
			Driver.Details(panel, dialog =>
			{
				Assert.Equal(6, List(dialog).Items.Count);
				Assert.StartsWith("10010\tPosition command", (string)List(dialog).SelectedItem);
				Driver.Get<TextBox>(dialog, "tbSearch").Text = "command";
				Driver.Get<Button>(dialog, "btSearch").PerformClick();
				Assert.Equal(3, List(dialog).SelectedIndex);
				List(dialog).SelectedIndex = 5;
				// Row 5 is device C at address 0000, and bit 2 from the opened address is kept,
				// giving "C0000.2".
				Driver.Get<Button>(dialog, "btSelect").PerformClick();
			});
			Assert.Equal("C", panel.ComboDeviceType.Text);
			Assert.Equal("0000.2", panel.EditAddress.Text);
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("C0000.2", panel.DriverAPIs["dev,address"]);
		}

		[Fact]
		public void ServoSystemGroupListsDeviceZeroOnly()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guidsystemdevice", "[node],model=129");
			panel.UpdateData(false);
			string[] rows = null;
			Driver.Details(panel, dialog => rows = List(dialog).Items.Cast<string>().ToArray());
			Assert.Equal(new string[] { "00000\tServo status", "00001\tAlarm code" }, rows);
		}
	}
}
