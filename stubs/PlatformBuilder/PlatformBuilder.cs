// Stand-in for Platform Builder's installation, which is a host program and is not rebuilt.
// It only registers the versions named on its command line the way CEFileWiz's Form1 reads
// them, under HKCU\Software\Microsoft\Platform Builder\<version>\Directories, and makes the
// folders those values point at.
//
//   PlatformBuilder.exe ROOT 6.00 5.00
//
// gives ROOT/WINCE600 and ROOT/WINCE500 with ROOT/WINCE500/PBWorkspaces. Versions: 4.21, 5.00,
// 6.00, 7.00. A workspace is any folder made under PBWorkspaces.
using System;
using System.IO;
using Microsoft.Win32;

namespace PlatformBuilder
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if(args.Length < 2)
            {
                Console.Error.WriteLine("usage: PlatformBuilder ROOT VERSION [VERSION ...]   (4.21 5.00 6.00 7.00)");
                return 1;
            }
            string strRoot=Path.GetFullPath(args[0]);
            for(int x=1;x<args.Length;x++)
            {
                string strVersion=args[x];
                if(Array.IndexOf(new string[]{"4.21", "5.00", "6.00", "7.00"}, strVersion) < 0)
                {
                    Console.Error.WriteLine("unknown version " + strVersion);
                    return 1;
                }
                string strInstallDir=Path.Combine(strRoot, "WINCE" + strVersion.Replace(".", "").Substring(0, 3));
                RegistryKey rk=Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Platform Builder\\" + strVersion + "\\Directories");
                switch(strVersion)
                {
                    case "6.00":
                    case "7.00":
                        rk.SetValue("OS Install Dir", strInstallDir);
                        Directory.CreateDirectory(strInstallDir);
                        break;
                    case "5.00":
                        // Form1 swaps what stands before the first backslash for the OS Install Dir.
                        rk.SetValue("WorkspaceDir", "%_WINCEROOT%\\PBWorkspaces");
                        rk.SetValue("OS Install Dir", strInstallDir);
                        Directory.CreateDirectory(Path.Combine(strInstallDir, "PBWorkspaces"));
                        break;
                    case "4.21":
                        string strWorkspaceDir=Path.Combine(strInstallDir, "PBWorkspaces");
                        rk.SetValue("WorkspaceDir", strWorkspaceDir);
                        Directory.CreateDirectory(strWorkspaceDir);
                        break;
                }
                rk.Close();
                Console.WriteLine("Platform Builder " + strVersion + ": " + strInstallDir);
            }
            return 0;
        }
    }
}
