/*
 * Tests SimManager's static calls against a TrainingServer on a fixed loopback port, fed from a
 * JSON data file in a temporary path. xUnit builds a new instance for every test, so each test
 * gets a freshly written file and a started server, and Dispose tears both down afterwards.
 * SimManager keeps its state in static members such as AccessToken and the completion events. For
 * that reason, tests that need a token fetch one first, and event handlers are removed when the
 * test ends.
 */
using System;
using System.IO;
using System.Net;
using simmanager_lib;
using TrainingServerStandIn;
using Xunit;

namespace simmanagerlib.Tests
{
    public class SimManagerTests : IDisposable
    {
        /// <summary>
        /// Used as the third credential field and given only to the first institution, so its
        /// OrganizationId can be checked after the round trip.
        /// </summary>
        const string Org = "3b0e6f1a-2c9d-4e7b-8a65-1f2d3c4b5a61";
        /// <summary>
        /// Static initialisers run once, so every test instance shares these ids. Today's session
        /// runs from an hour ago to an hour ahead; LastYear's ended 364 days ago.
        /// </summary>
        static readonly Guid Today = Guid.NewGuid(), LastYear = Guid.NewGuid();
        /// <summary>
        /// GetTempFileName creates an empty file; the constructor overwrites it and Dispose deletes
        /// it.
        /// </summary>
        readonly string dataFile = Path.GetTempFileName();
        readonly TrainingServer server;

        public SimManagerTests()
        {
            // No zone suffix, so the dates written below are the test machine's local time.
            string fmt = "yyyy-MM-ddTHH:mm:ss";
            // Two of the three institution names contain "Harbour" with a capital H, which the
            // lowercase search in the first test must still match. Only the session for Today
            // lists Resources.
            File.WriteAllText(dataFile, "{\"Institutions\":[" +
                "{\"InstitutionId\":\"" + Guid.NewGuid() + "\",\"InstitutionName\":\"Harbour City Nursing College\",\"OrganizationId\":\"" + Org + "\"}," +
                "{\"InstitutionId\":\"" + Guid.NewGuid() + "\",\"InstitutionName\":\"Hillside Simulation Centre\"}," +
                "{\"InstitutionId\":\"" + Guid.NewGuid() + "\",\"InstitutionName\":\"Harbour City Medical School\"}]," +
                "\"Sessions\":[" +
                "{\"SessionId\":\"" + Today + "\",\"ClassName\":\"Airway\",\"CourseName\":\"Airway management\",\"Resources\":[\"a.zip\"]," +
                "\"StartDate\":\"" + DateTime.Now.AddHours(-1).ToString(fmt) + "\",\"EndDate\":\"" + DateTime.Now.AddHours(1).ToString(fmt) + "\"}," +
                "{\"SessionId\":\"" + LastYear + "\",\"ClassName\":\"Sepsis\",\"CourseName\":\"Sepsis\"," +
                "\"StartDate\":\"" + DateTime.Now.AddDays(-365).ToString(fmt) + "\",\"EndDate\":\"" + DateTime.Now.AddDays(-364).ToString(fmt) + "\"}]}");
            // Credentials take the form user:password:organization, separated by colons.
            server = new TrainingServer("http://127.0.0.1:47811/", dataFile, new[] { "nurse:pw:" + Org });
            server.Start();
        }

        public void Dispose()
        {
            // The server is released before its data file is deleted.
            server.Dispose();
            File.Delete(dataFile);
        }

        [Fact]
        public void GetInstitutions_SearchesAndPages()
        {
            // RecordCount reports both matches while Items holds one, so the first match in file
            // order fills the page.
            var result = SimManager.GetInstitutions("harbour", 1, 1);

            Assert.Equal(2, result.RecordCount);
            Assert.Equal("Harbour City Nursing College", Assert.Single(result.Items).InstitutionName);
            Assert.Equal(new Guid(Org), result.Items[0].OrganizationId);
        }

        [Fact]
        public void GetAccessToken_RefusesBadCredentials_AndGatesSessions()
        {
            // An empty user name throws, but a wrong password returns an empty token instead. A
            // request for sessions with an empty token raises InvalidToken.
            Assert.Throws<simmanager_lib.Response.InvalidCredentials>(() => SimManager.GetAccessToken("", "pw", Org));
            Assert.Equal("", SimManager.GetAccessToken("nurse", "wrong", Org));
            Assert.Throws<simmanager_lib.Response.InvalidToken>(() => SimManager.GetScheduledSessions("nurse", "wrong", Org, ""));

            // A successful call also stores the token in SimManager.AccessToken, which later tests
            // pass back.
            string token = SimManager.GetAccessToken("nurse", "pw", Org);
            Assert.NotEqual("", token);
            Assert.Equal(token, SimManager.AccessToken);
        }

        [Fact]
        public void GetScheduledSessions_TodayOnlyOrAll()
        {
            SimManager.GetAccessToken("nurse", "pw", Org);

            // The default call returns only the current session. Passing true, false also returns
            // the session that ended 364 days ago.
            Assert.Equal(Today, Assert.Single(SimManager.GetScheduledSessions("nurse", "pw", Org, SimManager.AccessToken).Items).SessionId);
            Assert.Equal(2, SimManager.GetScheduledSessions("nurse", "pw", Org, SimManager.AccessToken, true, false).RecordCount);
        }

        [Fact]
        public void GetScheduledSessions_TodayOnly_CoversTheWholeDay()
        {
            Guid earlierToday = Guid.NewGuid();
            // The fixture's server is released first so the second server can bind the same URL
            // with new data.
            server.Dispose();
            File.WriteAllText(dataFile, "{\"Institutions\":[],\"Sessions\":[" +
                "{\"SessionId\":\"" + earlierToday + "\",\"ClassName\":\"Triage\",\"CourseName\":\"Triage\"," +
                "\"StartDate\":\"" + DateTime.Today.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"EndDate\":\"" + DateTime.Today.AddSeconds(1).ToString("yyyy-MM-ddTHH:mm:ss") + "\"}]}");
            using (var todayServer = new TrainingServer("http://127.0.0.1:47811/", dataFile, new[] { "nurse:pw:" + Org }))
            {
                todayServer.Start();
                SimManager.GetAccessToken("nurse", "pw", Org);

                Assert.Equal(earlierToday, Assert.Single(SimManager.GetScheduledSessions("nurse", "pw", Org, SimManager.AccessToken).Items).SessionId);
            }
        }

        [Fact]
        public void AsyncCalls_ThatFail_StillRaiseTheirEvent()
        {
            // Each Set is consumed by exactly one WaitOne, so the three waits below pair in turn
            // with the three handlers. Each wait gives up after ten seconds.
            var done = new System.Threading.AutoResetEvent(false);
            AccessTokenEventArgs tokenArgs = null;
            ScheduledSessionsEventArgs sessionsArgs = null;
            SessionEventArgs sessionArgs = null;
            SimManager.GetAccessTokenEventHandler onToken = e => { tokenArgs = e; done.Set(); };
            SimManager.GetScheduledSessionsEventHandler onSessions = e => { sessionsArgs = e; done.Set(); };
            SimManager.GetSessionEventHandler onSession = e => { sessionArgs = e; done.Set(); };
            // These events are static, so the handlers are removed in finally to keep them from
            // firing in other tests.
            SimManager.OnGetAccessTokenCompletedEventHandler += onToken;
            SimManager.OnGetScheduledSessionsCompletedEventHandler += onSessions;
            SimManager.OnGetSessionCompletedEventHandler += onSession;
            try
            {
                // A refused token request reports an empty result through the event rather than
                // throwing.
                SimManager.GetAccessTokenAsync("", "pw", Org);
                Assert.True(done.WaitOne(10000), "no access token event");
                Assert.Equal("", tokenArgs.result);

                SimManager.GetAccessToken("nurse", "wrong", Org);
                SimManager.GetScheduledSessionsAsync("nurse", "pw", Org, "");
                Assert.True(done.WaitOne(10000), "no scheduled sessions event");
                Assert.Null(sessionsArgs.result);

                // A valid token is fetched first, so the failure comes from the unknown session id
                // alone.
                SimManager.GetAccessToken("nurse", "pw", Org);
                SimManager.GetSessionAsync(Guid.NewGuid());
                Assert.True(done.WaitOne(10000), "no session event");
                Assert.Null(sessionArgs.result);
            }
            finally
            {
                SimManager.OnGetAccessTokenCompletedEventHandler -= onToken;
                SimManager.OnGetScheduledSessionsCompletedEventHandler -= onSessions;
                SimManager.OnGetSessionCompletedEventHandler -= onSession;
            }
        }

        [Fact]
        public void GetSession_ReturnsDetails_UnknownIsProtocolError()
        {
            SimManager.GetAccessToken("nurse", "pw", Org);

            var session = SimManager.GetSession(Today);
            Assert.Equal("Airway management", session.CourseName);
            Assert.Equal(new[] { "a.zip" }, session.Resources);
            // Unlike the async form, which reports null, the synchronous call surfaces an unknown
            // id as a WebException with ProtocolError status.
            Assert.Equal(WebExceptionStatus.ProtocolError, Assert.Throws<WebException>(() => SimManager.GetSession(Guid.NewGuid())).Status);
        }

        [Fact]
        public void RegistryPassword_ReadsBackWhatWasStored()
        {
            simmanager_lib.Registry.Password = "secret1";
            try
            {
                Assert.Equal("secret1", simmanager_lib.Registry.Password);
            }
            finally
            {
                // The value is removed directly so the test leaves nothing in the current user's
                // hive. Passing false means no exception is thrown if the value is absent.
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                    key.DeleteValue("Password", false);
            }
        }
    }
}
