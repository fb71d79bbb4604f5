/*
 * Reads the video clip server's address and port from the command line and fills a connection
 * description with them and the service name from VideoBuildParameters. It then runs the user
 * management dialog over that connection with four camera names.
 */
using System;
using System.Windows.Forms;
using SafeGuard.Server.Divis;
using VideoClipBuilder.Common;

namespace UserManagementExample
{
    /// <summary>
    /// Opens the user management dialog against the video clip server at ADDRESS:PORT.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: UserManagementExample.exe ADDRESS PORT");
                return;
            }
            DivisHighLevelAPI.ConnectionParameters connection = new DivisHighLevelAPI.ConnectionParameters();
            connection.VideoClipServer.IPAddress = args[0];
            // A port argument that is not a whole number makes int.Parse throw before any window
            // opens.
            connection.VideoClipServer.Port = int.Parse(args[1]);
            connection.VideoClipServer.ServiceName = new VideoBuildParameters().BuildServerServiceName;

            Application.Run(new UserManagementForm(connection, new[] { "Front Door", "Parking", "Lobby", "Back Office" }));
        }
    }
}
