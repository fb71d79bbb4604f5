/*
 * Drives the user-management dialog against a ClipServerStandIn service host on a free loopback
 * port, using the service name from VideoBuildParameters. WithServer opens the host, shows the
 * form and waits for its user list to fill, hands both to the test, then disposes the form and
 * closes the host. The tests cover listing users and adding one, refusing to untick the default
 * user, and the state shown when nothing listens on the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using ClipServer;
using SafeGuard.Server.Divis;
using VideoClipBuilder.Common.UserInformation;
using Xunit;
using static VideoClipBuilder.Common.Tests.DialogHelper;

namespace VideoClipBuilder.Common.Tests
{
    public class UserManagementFormTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS choose a free port; the listener stops at once, leaving
        /// the port unbound for the host, or empty for the disconnected test.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static UserManagementForm ShowForm(int port)
        {
            DivisHighLevelAPI.ConnectionParameters connection = new DivisHighLevelAPI.ConnectionParameters();
            connection.VideoClipServer.IPAddress = "127.0.0.1";
            connection.VideoClipServer.Port = port;
            connection.VideoClipServer.ServiceName = new VideoBuildParameters().BuildServerServiceName;
            UserManagementForm form = new UserManagementForm(connection, new[] { "Door", "Yard", "Gate" });
            form.Show();
            // Waits for any entry, users or the not-connected text, so tests start after the first
            // load.
            RunUntil(() => Find<ListBox>(form, "listBoxUsers").Items.Count > 0);
            return form;
        }

        /// <summary>
        /// Runs the job on the dialog shown against a stand-in clip server of its own.
        /// </summary>
        private static void WithServer(Action<ClipServerStandIn, UserManagementForm> job)
        {
            int port = FreePort();
            ServiceHost host = ClipServerStandIn.Open(port, new VideoBuildParameters().BuildServerServiceName);
            try
            {
                using (UserManagementForm form = ShowForm(port))
                {
                    job((ClipServerStandIn)host.SingletonInstance, form);
                }
            }
            finally
            {
                // Runs even when an assertion in the job throws, after the using block has
                // disposed the form.
                host.Close();
            }
        }

        [Fact]
        public void ListsTheServersUsersAndAddsOne()
        {
            WithServer((server, form) =>
            {
                ListBox users = Find<ListBox>(form, "listBoxUsers");
                Assert.Equal(new[] { "admin", "[ADD NEW USER]" }, users.Items.Cast<string>());

                TextBox name = Find<TextBox>(form, "textBoxUsername");
                // The name box refuses '!', accepts 'C', refuses letters once 20 characters are
                // in, and still accepts backspace.
                Assert.True(KeyRefused(name, '!'));
                Assert.False(KeyRefused(name, 'C'));
                name.Text = new string('a', 20);
                Assert.True(KeyRefused(name, 'b'));
                Assert.False(KeyRefused(name, '\b'));
                name.Text = "Carol";
                Find<TextBox>(form, "textBoxPassword").Text = "pass1";
                Find<TextBox>(form, "textBoxPassword2").Text = "pass1";
                RadioButton user_level = Find<RadioButton>(form, "radioUser");
                user_level.Checked = true;
                // Besides setting Checked, raises OnMouseClick on the radio so handlers tied to
                // the click run as well.
                Mouse(user_level, "OnMouseClick");
                // Unticks row 1, the Yard camera, so Door and Gate remain: cameras 0 and 2, mask
                // 0x5.
                Find<DataGridView>(form, "dataGridCameras").Rows[1].Cells[1].Value = false;
                Find<Button>(form, "buttonAdd").PerformClick();
                RunUntil(() => users.Items.Count == 3);

                UserInfo stored = server.UserManagementGetUsers().Last();
                // The name typed as Carol is stored in lower case, and the profile holds User
                // flags with mask 0x5.
                Assert.Equal("carol", stored.Name);
                Assert.Equal("pass1", stored.Password);
                Assert.Equal("0101101" + "1" + "00000005", stored.ProfileString);
                Assert.Equal("carol", users.SelectedItem);
            });
        }

        [Fact]
        public void RefusesToUntickTheDefaultUser()
        {
            WithServer((server, form) =>
            {
                Find<ListBox>(form, "listBoxUsers").SelectedItem = "admin";
                Find<CheckBox>(form, "checkBoxDefaultUser").Checked = false;
                // Two message boxes are expected, the second reporting the failed update; the
                // server's first user keeps DefaultUser.
                List<string> messages = AnswerMessageBoxes(() => Find<Button>(form, "buttonUpdate").PerformClick());

                Assert.Equal(2, messages.Count);
                Assert.StartsWith("User Management: Update Failed.", messages[1]);
                Assert.True(server.UserManagementGetUsers()[0].DefaultUser);
            });
        }

        [Fact]
        public void ShowsNotConnectedWithoutAServer()
        {
            // Nothing listens on a fresh free port, so the list shows NOT CONNECTED and adding is
            // disabled.
            using (UserManagementForm form = ShowForm(FreePort()))
            {
                Assert.Contains("NOT CONNECTED", Find<ListBox>(form, "listBoxUsers").Items.Cast<string>());
                Assert.False(Find<Button>(form, "buttonAdd").Enabled);
            }
        }
    }
}
