/*
 * Tests two static Hamradio helpers: a key filter that sets Handled to swallow a character, and
 * URL escaping.
 */
using System.Windows.Forms;
using hamradio;
using Xunit;

namespace PI4_transmit.Tests
{
	public class HamradioTests
	{
		[Fact]
		public void PI4BoxTakesPI4CharactersAndEditingKeysOnly()
		{
			// Lowercase letters, digits, "/", space and backspace must pass.
			foreach (char c in "oZ2m/ \b")
			{
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				Hamradio.isValidPI4Key(e);
				Assert.False(e.Handled, "swallowed " + c);
			}
			foreach (char c in "!.-ä")
			{
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				Hamradio.isValidPI4Key(e);
				Assert.True(e.Handled, "let through " + c);
			}
		}

		[Fact]
		public void UrlSafeStrEscapesSpaceAndSlash()
		{
			// "/" becomes %2F and space becomes %20.
			Assert.Equal("OZ2M%2FB%20JO55WM", Hamradio.urlSafeStr("OZ2M/B JO55WM"));
		}
	}
}
