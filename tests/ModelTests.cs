/*
 * xUnit tests for the model classes. For LocalServiceHost they cover port and address validation,
 * and what the user-to-device map holds after a user is mapped twice. For the session elements
 * they cover the text each ToString produces and how MergeKeys appends keys. For SessionInfo they
 * cover its text and how it rejects an undefined mode, and for Url they cover equality and
 * hashing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

using PortablePersonality.Client.TrayClient;
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.Tests
{
    public class LocalServiceHostTests
    {
        [Fact]
        public void KeepsOnlyARegisteredPortAndIgnoresIPAddressNone()
        {
            // Port 80 is below the accepted range, so the port stays 0, while the constructor
            // leaves IP as the same IPAddress.None instance.
            LocalServiceHost host = new LocalServiceHost("home", IPAddress.None, 80);
            Assert.Equal(0, host.Port);
            Assert.Same(IPAddress.None, host.IP);

            // The bounds 1024 and 49151 are both accepted; a value just outside them is ignored
            // and the previous port is kept.
            host.Port = 1024;
            host.Port = 1023;
            Assert.Equal(1024, host.Port);
            host.Port = 49151;
            host.Port = 49152;
            Assert.Equal(49151, host.Port);

            host.IP = IPAddress.Loopback;
            // Assigning IPAddress.None through the setter is ignored, so Loopback stays.
            host.IP = IPAddress.None;
            Assert.Equal(IPAddress.Loopback, host.IP);
        }

        [Fact]
        public void MapsUsersToDevicesAndAUserMappedTwiceThrowsKeepingEarlierEntries()
        {
            LocalServiceHost host = new LocalServiceHost("home", IPAddress.Loopback, 9000);
            P2UserAccount alice = new P2UserAccount();
            P2UserAccount bob = new P2UserAccount();
            MobileServiceHost phone = new MobileServiceHost("phone");
            MobileServiceHost tablet = new MobileServiceHost("tablet");

            Assert.Equal(1, host.AddUser(alice, new[] { phone, tablet }));
            // Bob comes first in the list, so his entry is added before alice's second mapping
            // throws. The map therefore ends with two users, and bob maps to the tablet only.
            Assert.Throws<ArgumentException>(() => host.AddMobileDevice(tablet, new[] { bob, alice }));

            Assert.Equal(2, host.User2MobileDeviceMap.Count);
            Assert.Equal(new[] { phone, tablet }, host.User2MobileDeviceMap[alice]);
            Assert.Equal(new[] { tablet }, host.User2MobileDeviceMap[bob]);
        }
    }

    public class SessionElementTests
    {
        [Fact]
        public void ToStringLinesDescribeEachElement()
        {
            // Each line is a tag, " | ", and the name, followed by the element's fields; sort() is
            // empty when no sort key is given, and merge keys are joined with commas.
            Assert.Equal("ITEM | photos", new SessionElementItem("photos").ToString());
            Assert.Equal("INFO | theme value(dark) mergeMode(Replace)",
                         new SessionElementInfo("theme", "dark", PpMergeMode.Replace).ToString());
            Assert.Equal("LIST | contacts sort() merge(name,mail)",
                         new SessionElementList("contacts", new[] { "name", "mail" }).ToString());
        }

        [Fact]
        public void MergeKeysAppendsToTheKeysAlreadyThere()
        {
            // The third argument is the sort key that shows as sort(mail).
            SessionElementList list = new SessionElementList("contacts", new[] { "name" }, "mail");
            // The setter appends to the existing keys, so {"name"} plus {"phone"} gives
            // {"name","phone"}.
            list.MergeKeys = new[] { "phone" };
            Assert.Equal(new[] { "name", "phone" }, list.MergeKeys);
            Assert.Equal("LIST | contacts sort(mail) merge(name,phone)", list.ToString());
        }
    }

    public class SessionInfoTests
    {
        [Fact]
        public void ToStringShowsTheShortGuidAndASetMode()
        {
            SessionInfo session = new SessionInfo();
            session.AccountName = "alice";
            session.Guid = new Guid("1a2b3c4d-0000-0000-0000-000000000000");
            // The guid prints as its first four hex digits plus "..", and the mode prints empty
            // until one is set.
            Assert.Equal("PROFILE | account(alice) guid(1a2b..) PpProfilingMode()", session.ToString());

            session.PpProfilingMode = PpProfilingMode.Automatic;
            Assert.Equal("PROFILE | account(alice) guid(1a2b..) PpProfilingMode(Automatic)",
                         session.ToString());
        }

        [Fact]
        public void AModeThatIsNotDefinedIsIgnored()
        {
            SessionInfo session = new SessionInfo();
            // -1 is not a defined mode, so the assignment is ignored; a new session prints empty
            // account, guid and mode.
            session.PpProfilingMode = (PpProfilingMode) (-1);
            Assert.Equal("PROFILE | account() guid() PpProfilingMode()", session.ToString());

            session.PpProfilingMode = PpProfilingMode.Manual;
            // 2 is not defined either, so the earlier Manual is kept.
            session.PpProfilingMode = (PpProfilingMode) 2;
            Assert.Equal(PpProfilingMode.Manual, session.PpProfilingMode);
        }
    }

    public class UrlTests
    {
        [Fact]
        public void EqualOnlyWhenNameAndUriMatchAndPrintsTheUri()
        {
            Url home = new Url(new Uri("http://example.org/home"), "Home");

            // Equal only when both the name and the URI match.
            Assert.Equal(new Url(new Uri("http://example.org/home"), "Home"), home);
            Assert.NotEqual(new Url(new Uri("http://example.org/home"), "Start"), home);
            Assert.NotEqual(new Url(new Uri("http://example.org/start"), "Home"), home);
            Assert.Equal("http://example.org/home", home.ToString());
            // HashSet lookup also needs matching hash codes, so equal Urls must hash alike.
            Assert.Contains(home, new HashSet<Url> { new Url(new Uri("http://example.org/home"), "Home") });
        }
    }
}
