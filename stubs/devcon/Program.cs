// Stand-in for devcon.exe, the Windows Device Console, with the printer attached to this PC. Only the
// two commands DriverSetup runs. The attached devices are the text file devices.txt in the working
// directory, one device a line: its hardware ID, then, once a driver is installed, a space and the
// INF it was installed from. No file means no device attached.
using System;
using System.Collections.Generic;
using System.IO;

namespace devcon
{
    static class Program
    {
        const string device_file = "devices.txt";

        static void Main(string[] args)
        {
            List<string> devices = new List<string>();
            if (File.Exists(device_file))
            { devices.AddRange(File.ReadAllLines(device_file)); }

            if (args.Length == 2 && args[0] == "find")
            {
                int found = 0;
                foreach (string device in devices)
                {
                    if (HardwareId(device).Equals(args[1], StringComparison.OrdinalIgnoreCase))
                    { Console.WriteLine(HardwareId(device)); found++; }
                }
                if (found > 0)
                { Console.WriteLine(found + " matching device(s) found."); }
                else
                { Console.WriteLine("No matching devices found."); }
            }
            else if (args.Length == 3 && args[0] == "update")
            {
                Console.WriteLine(Update(devices, args[1], args[2]));
            }
        }

        static string HardwareId(string device)
        {
            return device.Split(' ')[0];
        }

        /// <summary>
        /// The form passes a Windows path, e.g. "64bits\\Oemsetup.inf". Mono parses the argument line
        /// as a shell does and drops each backslash, so "64bitsOemsetup.inf" arrives: such a name is
        /// matched against the files below the working directory with their separators left out.
        /// </summary>
        static string InfPath(string inf)
        {
            string path = inf.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                foreach (string file in Directory.GetFiles(".", "*", SearchOption.AllDirectories))
                {
                    string relative = file.Substring(2);
                    if (relative.Replace(Path.DirectorySeparatorChar.ToString(), "") == inf)
                    { return relative; }
                }
            }
            return path;
        }

        /// <summary>
        /// Records inf on each device with the hardware ID id; changes nothing when it fails.
        /// </summary>
        static string Update(List<string> devices, string inf, string id)
        {
            string inftext;
            try
            {
                inf = InfPath(inf);
                inftext = File.ReadAllText(inf);
            }
            catch (Exception exc)
            { return "Updating drivers for " + id + " from " + inf + " failed: " + exc.Message; }
            if (inftext.IndexOf(id, StringComparison.OrdinalIgnoreCase) == -1)
            { return "Updating drivers for " + id + " from " + inf + " failed: the INF does not name " + id + "."; }

            bool matched = false;
            bool updated = false;
            for (int i = 0; i < devices.Count; i++)
            {
                if (HardwareId(devices[i]).Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    matched = true;
                    if (devices[i].IndexOf(' ') != -1)
                    { updated = true; }
                    devices[i] = HardwareId(devices[i]) + " " + inf;
                }
            }
            if (!matched)
            { return "Updating drivers for " + id + " from " + inf + " failed: no attached device has " + id + "."; }

            File.WriteAllLines(device_file, devices.ToArray());
            if (updated)
            { return "Drivers updated successfully."; }
            return "Drivers installed successfully.";
        }
    }
}
