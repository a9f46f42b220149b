/*
 * Drives the admin and self-service pages over HTTP and reads results from the returned HTML.
 * Select searches a user on Users.aspx so later pages find it in the session. WithoutDirectory
 * stops and restarts slapd around one step, and Tokens parses the token list. The tests share the
 * store, outbox and audit log, and one test runs another first, so they rely on the serial
 * execution that TestSite's assembly attribute sets.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Obtavo.Auth;
using PsidWebApplication.PSIDUserService;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The web application's jobs, driven over HTTP against the running sites.
	/// </summary>
	public class WebTests
	{
		public WebTests()
		{
			TestSite.Init();
		}

		/// <summary>
		/// Searches the user on the Users page (creating it from the directory when needed), which
		/// puts it in the session for the token pop-ups.
		/// </summary>
		private static WebSession Select(string user, WebSession w = null)
		{
			w = w ?? new WebSession();
			w.Get("Users.aspx");
			// The search must come first, since Click reads the button from the last page; Create
			// is clicked only when the result asks for it.
			w.Set("TextBoxUsername", user).Click("ButtonSearch");
			if (w.Text("ResultTextBox").StartsWith("Press 'Create'"))
			{
				w.Click("ButtonCreate");
			}
			return w;
		}

		/// <summary>
		/// Stops the directory that run.sh started (slapd), runs the action and starts it again.
		/// </summary>
		private static void WithoutDirectory(System.Action action)
		{
			string ldap = Path.Combine(TestSite.Bin, "../run/ldap/");
			// kill sends the default SIGTERM to the pid in slapd.pid, and the loop then waits
			// until that pid file is gone.
			Process.Start("kill", File.ReadAllText(ldap + "data/slapd.pid").Trim()).WaitForExit();
			while (File.Exists(ldap + "data/slapd.pid"))
			{
				System.Threading.Thread.Sleep(100);
			}
			try
			{
				action();
			}
			finally
			{
				// Restarting in finally keeps the directory up for later tests even when the
				// action throws.
				Process.Start("slapd", "-f " + ldap + "slapd.conf -h ldap://127.0.0.1:13890/").WaitForExit();
			}
		}

		private static string[] Tokens(WebSession w)
		{
			string text = w.Text("ResultTextBox");
			// Takes the words after "OATH: "; a user without tokens shows "OATH: N/A", which gives
			// the single entry N/A.
			return text.Substring(text.IndexOf("OATH: ") + 6).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void UsersPageFindsCreatesLocksAndDeletes()
		{
			WebSession w = new WebSession();
			w.Get("Users.aspx");
			w.Set("TextBoxUsername", "dave").Click("ButtonSearch");
			Assert.StartsWith("Press 'Create' to create the BriroTro ID user.", w.Text("ResultTextBox"));
			w.Click("ButtonCreate");
			w.Set("TextBoxUsername", "dave").Click("ButtonSearch");
			Assert.Contains("DN: uid=dave,ou=people,dc=example,dc=com", w.Text("ResultTextBox"));
			Assert.Contains("OATH: N/A", w.Text("ResultTextBox"));

			// Ticking the box changes nothing on the server until its AutoPostBack posts; Update
			// then stores the lock.
			w.Set("CheckBoxLocked", "on").PostBack("CheckBoxLocked");
			w.Click("ButtonUpdate");
			w.Set("TextBoxUsername", "dave").Click("ButtonSearch");
			Assert.True(w.Checked("CheckBoxLocked"));

			// With the directory down the search fails, which leaves no user in the session for
			// AddToken.aspx.
			WithoutDirectory(() => w.Set("TextBoxUsername", "nobody").Click("ButtonSearch"));
			Assert.Contains("No user in session", w.Get("AddToken.aspx"));
			w.Get("Users.aspx");
			w.Set("TextBoxUsername", "dave").Click("ButtonSearch");

			string shown = w.Text("ResultTextBox");
			// An empty search leaves the previous result in place.
			w.Set("TextBoxUsername", "").Click("ButtonSearch");
			Assert.Equal(shown, w.Text("ResultTextBox"));

			w.Set("TextBoxUsername", "dave").Click("ButtonDelete");
			w.Set("TextBoxUsername", "dave").Click("ButtonSearch");
			Assert.StartsWith("Press 'Create'", w.Text("ResultTextBox"));
		}

		[Fact]
		public void AddTokenGivesUniqueSoftTokenNamesAndAddsHardwareBySerial()
		{
			WebSession w = Select("bob");
			w.Get("AddToken.aspx");
			w.Set("DropDownListPlatform", "Java").PostBack("DropDownListPlatform");
			w.Click("BtnAddSoftToken");
			// A second soft token on the same platform gets the suffix _2.
			w.Click("BtnAddSoftToken");
			Assert.Contains("Java (Java)", w.Html);
			Assert.Contains("Java_2 (Java)", w.Html);

			w.Set("DropDownListPlatform", "Hardware").PostBack("DropDownListPlatform");
			w.Set("TSerialNumber", "HW-1001").Click("BtnAddHwToken");
			// Select searches again, so the list comes from a fresh page.
			Assert.Equal(new[] { "Java", "Java_2", "HW-1001" }, Tokens(Select("bob")));
		}

		[Fact]
		public void SyncTokenResyncsWithALaterCodeAndShowsFailedForAWrongOne()
		{
			new UserService().Create("erin");
			new UserService().AddUserTokenBySerialNumber("erin", "HW-1001", false);
			WebSession w = Select("erin");
			w.Get("SyncToken.aspx");
			// 359152 is the counter 2 value in ServiceTests' HOTP list; 000000 then fails.
			w.Set("lbCurrentTokens", "HW-1001").Set("tOTP", "359152").Click("BtnSyncToken");
			Assert.DoesNotContain("Failed", w.Text("lResult"));
			w.Set("lbCurrentTokens", "HW-1001").Set("tOTP", "000000").Click("BtnSyncToken");
			Assert.StartsWith("* Failed", w.Text("lResult"));
		}

		[Fact]
		public void DelTokenRemovesOnlyTheSelectedToken()
		{
			UserService service = new UserService();
			service.Create("frank");
			service.AddUserToken("frank", UserTokenPlatform.Java, "Java", 6);
			service.AddUserToken("frank", UserTokenPlatform.Java, "Java_2", 6);
			WebSession w = Select("frank");
			w.Get("DelToken.aspx");
			w.Set("lbDelToken", "Java").Click("btnDelToken");
			// Only the selected token is removed; the one added second stays.
			Assert.Equal(new[] { "Java_2" }, Tokens(Select("frank")));
		}

		[Fact]
		public void SelfServiceUnlocksTheSignedInUser()
		{
			UserService service = new UserService();
			User user = service.Create("gina");
			user.Locked = true;
			service.Update(user);
			// Signs in with Basic authentication as a domain user; SelfService fills
			// TextBoxUsername with the name after the backslash.
			WebSession w = new WebSession(@"EXAMPLE\gina");
			w.Get("SelfService.aspx");
			Assert.Equal("gina", w.Field("TextBoxUsername"));
			w.Click("ButtonLockUnlock");
			Assert.False(service.Get("gina").Locked);
		}

		[Fact]
		public void PsidAuthenticateAnswersRejectThenChallengeThenAccept()
		{
			WebSession w = new WebSession();
			w.Get("PsidAuthenticate.aspx");
			Assert.Contains(">OTP</option>", w.Html);
			w.Set("TextBoxUsername", "alice").Set("TextBoxPassword", "nope").Click("ButtonAuthenticate");
			Assert.Contains("Reply Code: Reject", w.Text("TextBoxResult"));
			w.Set("TextBoxPassword", "alice-pw").Click("ButtonAuthenticate");
			Assert.Contains("Reply Code: Challenge", w.Text("TextBoxResult"));
			// After a challenge, the password label switches to OTP:.
			Assert.Equal("OTP:", w.Text("lPwd"));
			w.Set("TextBoxPassword", TestSite.LastCode("alice")).Click("ButtonAuthenticate");
			Assert.Contains("Reply Code: Accept", w.Text("TextBoxResult"));
		}

		[Fact]
		public void NotifySendsThroughTheOutboxPlugin()
		{
			WebSession w = new WebSession();
			w.Get("Notify.aspx");
			w.Set("TextBoxNotifyString", "ops@example.com").Set("TextBoxMessage", "server restarted").Click("BtnNotify");
			Assert.Contains("Reply Code: 'OK'", w.Text("TextBoxResult"));
			// The outbox line is recipient, a tab, then the text.
			Assert.Equal("ops@example.com\tserver restarted", TestSite.LastOutboxLine());
		}

		[Fact]
		public void AuditPagesCountTheLogins()
		{
			// Running the login test first makes sure at least one accept is logged. The count of
			// instance 1 entries is then what both the chart label and the Succeeded line must
			// show.
			PsidAuthenticateAnswersRejectThenChallengeThenAccept();
			int accepted = new EventLog(AuthenticationHandler.AuditLogName).Entries.Cast<EventLogEntry>().Count(e => e.InstanceId == 1);

			WebSession w = new WebSession();
			w.Get("AuditUser.aspx");
			w.Set("tUserName", "alice").Click("btnSearchUser");
			Assert.Contains("User: alice", w.Text("tLogWindow"));
			Assert.DoesNotContain("User: bob", w.Text("tLogWindow"));

			w.Get("ChartAuditSummary.aspx");
			Assert.Contains(">" + accepted + "<", w.Html);

			w.Get("ViewPSIDEventLog.aspx");
			w.Click("btnLogRefresh");
			Assert.Contains("Succeeded:" + accepted + "\n", w.Text("tLogWindow"));
			Assert.Contains("== EVENT==", w.Text("tLogWindow"));

			string audit = Path.Combine(TestSite.Bin, "../logs/eventlog/" + AuthenticationHandler.AuditLogName);
			// The audit log directory is swapped for an empty one so the count reads 0; finally
			// moves the real one back even if an assertion fails.
			Directory.Move(audit, audit + ".kept");
			try
			{
				Directory.CreateDirectory(audit);
				w.Click("btnLogRefresh");
				Assert.Contains("Succeeded:0\n", w.Text("tLogWindow"));
			}
			finally
			{
				Directory.Delete(audit, true);
				Directory.Move(audit + ".kept", audit);
			}
		}

		[Fact]
		public void LogPagesShowEachLogAndGuardItsSize()
		{
			string logs = Path.Combine(TestSite.Bin, "../logs/");
			// Each pair is a page and the log file it shows; a marker line appended to the file
			// must appear after refresh.
			foreach (string[] page in new[] { new[] { "ViewLogs", "psid.log" }, new[] { "ViewWSLog", "psid-ws.log" },
				new[] { "ViewWebLog", "psid-web.log" }, new[] { "ViewAdminLog", "admin.log" } })
			{
				File.AppendAllText(logs + page[1], "marker for " + page[0] + "\n");
				WebSession w = new WebSession();
				w.Get(page[0] + ".aspx");
				w.Click("btnLogRefresh");
				Assert.Contains("marker for " + page[0], w.Text("tLogWindow"));
			}

			File.Delete(logs + "psid.log");
			WebSession v = new WebSession();
			v.Get("ViewLogs.aspx");
			v.Click("btnLogRefresh");
			Assert.Equal("Logfile not available.", v.Text("tLogWindow").Trim());
			using (FileStream f = File.Create(logs + "psid.log"))
			{
				// SetLength makes a zero-filled 20,480,000-byte file, which the page's message
				// shows is past its size limit.
				f.SetLength(20480000);
			}
			v.Click("btnLogRefresh");
			Assert.Contains("is larger than 20MB, refusing to display", v.Text("tLogWindow"));
			File.Delete(logs + "psid.log");
		}

		[Fact]
		public void HomePageShowsVersionAndLastChanged()
		{
			WebSession w = new WebSession();
			w.Get("Default.aspx");
			Assert.Equal("3.0.0", w.Text("LabelVersion"));
			Assert.StartsWith("Last changed: ", w.Text("LabelLastWrite"));
		}
	}
}
