/*
 * Checks the driver's device address panel as Program.Open joins it to a fresh store of the
 * defaults plus the given settings. Each case loads "dev,address" into the prefix combo and
 * address box, or saves them back normalized. The model is 0 unless "[node],model" is set. A model
 * with the 0x80 bit set reads a one-character servo device as its prefix. A refused save returns
 * 0xffffffff and leaves the stored address unchanged.
 */
using System.Linq;

using BradeVel.Host;
using Xunit;

namespace BradeVel.Drivers.GARNEREX_INVS.Tests
{
	public class DevicePanelTests
	{
		[Fact]
		public void InverterBitPanelLoadsThePrefixAndSavesTheAddressNormalized()
		{
			// "BR12.3" parses as type code 0x80, address 0x12 and bit 3, so it shows as prefix
			// "BR" with "0012.3".
			DeviceControl panel = (DeviceControl)Program.Open("guibitdevice", "dev,address=BR12.3");
			Assert.Equal(0u, panel.UpdateData(false));
			Assert.Equal(new object[] { "...", "BR" }, panel.ComboDeviceType.Items.Cast<object>());
			Assert.Equal("BR", panel.ComboDeviceType.Text);
			Assert.Equal("0012.3", panel.EditAddress.Text);

			// Item 0, "...", stands for no prefix, so "1a.f" is saved upper-cased and padded to
			// four digits as "001A.F".
			panel.ComboDeviceType.SelectedIndex = 0;
			panel.EditAddress.Text = "1a.f";
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("001A.F", panel.DriverAPIs["dev,address"]);
		}

		[Fact]
		public void WordAndSystemPanelsOfferNoPrefixAndLoadTheDefaultAddress()
		{
			foreach (string group in new string[] { "guiworddevice", "guidsystemdevice" })
			{
				DeviceControl panel = (DeviceControl)Program.Open(group);
				Assert.Equal(0u, panel.UpdateData(false));
				Assert.Equal(new object[] { "..." }, panel.ComboDeviceType.Items.Cast<object>());
				Assert.Equal("0000", panel.EditAddress.Text);
				// With no stored address, the load falls back to the default item and also writes
				// its text into the store.
				Assert.Equal("0000", panel.DriverAPIs["dev,address"]);
			}
		}

		[Fact]
		public void EmptyBadOrNonSystemAddressesAreRefusedAndTheStoredOneStays()
		{
			DeviceControl panel = (DeviceControl)Program.Open("guiworddevice", "dev,address=0012");
			panel.UpdateData(false);
			// Each entry fails the word pattern of 1 to 4 hex digits: it is empty, not hex,
			// carries a bit part, or has five digits.
			foreach (string address in new string[] { "", "xyz", "12.3", "12345" })
			{
				panel.EditAddress.Text = address;
				Assert.Equal(0xffffffffu, panel.UpdateData(true));
			}
			Assert.Equal("0012", panel.DriverAPIs["dev,address"]);

			// A BR address is not a system device item, so the system panel loads the default
			// instead, and typing the BR address back in is refused.
			panel = (DeviceControl)Program.Open("guidsystemdevice", "dev,address=BR0001");
			Assert.Equal(0u, panel.UpdateData(false));
			Assert.Equal("0000", panel.EditAddress.Text);
			panel.EditAddress.Text = "BR0001";
			Assert.Equal(0xffffffffu, panel.UpdateData(true));
			Assert.Equal("0000", panel.DriverAPIs["dev,address"]);
		}

		[Fact]
		public void ServoPanelOffersTheDeviceTypesAndSavesThroughTheBase()
		{
			// Model 129 has the 0x80 bit, so "c12.3" reads as device 'C' (type code 8), address
			// 0x12 and bit 3.
			DeviceControl panel = (DeviceControl)Program.Open("guibitdevice", "[node],model=129", "dev,address=c12.3");
			Assert.Equal(0u, panel.UpdateData(false));
			Assert.Equal("0 1 2 3 4 5 6 7 C E F", string.Join(" ", panel.ComboDeviceType.Items.Cast<object>()));
			Assert.Equal("C", panel.ComboDeviceType.Text);
			Assert.Equal("0012.3", panel.EditAddress.Text);

			panel.ComboDeviceType.Text = "E";
			panel.EditAddress.Text = "5.1";
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("E0005.1", panel.DriverAPIs["dev,address"]);

			panel = (DeviceControl)Program.Open("guidsystemdevice", "[node],model=128", "dev,address=00010");
			Assert.Equal(0u, panel.UpdateData(false));
			Assert.Equal(new object[] { "0" }, panel.ComboDeviceType.Items.Cast<object>());
			Assert.Equal("0010", panel.EditAddress.Text);
		}
	}
}
