using System;
using System.Linq;
using StandIn;
using Xunit;

// Job 6, the server list at start: the start's root view holds Initializer, which fetches
// <config.serverRes>xml/address.xml and keeps the valid addresses, or keeps the default
// config.PHPIP:9001 entry.
[Collection("Player")]
public class InitializerTests
{
	const string AddressXml = "/xml/address.xml";

	string[] StartAndWait(Func<bool> done)
	{
		TestGame.Start();
		Assert.True(Player.RunUntil(done, 10f), "timed out");
		// The extra 0.3 s after the condition holds lets a late retry or error show up before the
		// request counts and Player.Errors are checked.
		Player.RunFor(0.3f);
		Assert.Empty(Player.Errors);
		return Initializer.GetInstance().GetAllIps().Select(ip => ip.ToString()).ToArray();
	}

	[Fact]
	public void StartKeepsTheValidAddressesOfTheServerList()
	{
		TestGame.Server.Clear();
		TestGame.Server.Set(AddressXml, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<info><ip port=\"9001\">127.0.0.1</ip>" +
			"<ip port=\"9002\">127.0.0.2</ip><ip port=\"9003\">300.0.0.3</ip><ip port=\"9004\">127.0.0.4</ip></info>");

		string[] ips = StartAndWait(() => Initializer.GetInstance().GetAllIps().Length > 1);

		Assert.Equal(new[] { "127.0.0.1:9001", "127.0.0.2:9002", "127.0.0.4:9004" }, ips);
		Assert.Equal(1, TestGame.Server.Requests(AddressXml));
	}

	[Fact]
	public void WithNoServerListTheDefaultStaysAfterFiveTries()
	{
		TestGame.Server.Clear();

		string[] ips = StartAndWait(() => TestGame.Server.Requests(AddressXml) >= 5);

		Assert.Equal(new[] { "127.0.0.1:9001" }, ips);
		// Exactly five, not at least five: the run after the wait gives a sixth request time to
		// show up if one were made.
		Assert.Equal(5, TestGame.Server.Requests(AddressXml));
	}

	[Fact]
	public void AServerListThatIsNotXmlKeepsTheDefaultWithoutRetrying()
	{
		TestGame.Server.Clear();
		TestGame.Server.Set(AddressXml, "<info><ip port=\"9002\">127.0.0.2</ip>");

		string[] ips = StartAndWait(() => TestGame.Server.Requests(AddressXml) >= 1);

		Assert.Equal(new[] { "127.0.0.1:9001" }, ips);
		// One request only: a list that fails to parse counts as an answer and is not fetched
		// again.
		Assert.Equal(1, TestGame.Server.Requests(AddressXml));
	}
}
