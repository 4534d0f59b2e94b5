// Stand-in for the Windows Service Control Manager, for machines that have none (Mono on Linux).
// Only what DriverSetup calls. The service table is the text file services.txt in the working
// directory, one service a line: its name and its state, e.g. "Spooler Running". No file means no
// services. A read-only file stands for a caller without administrator rights: Start is refused.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped,
        Running
    }

    public class ServiceController
    {
        const string table_file = "services.txt";

        public string ServiceName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            if (File.Exists(table_file))
            {
                foreach (string line in File.ReadAllLines(table_file))
                {
                    string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 2)
                    {
                        ServiceController service = new ServiceController();
                        service.ServiceName = fields[0];
                        service.Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), fields[1], true);
                        services.Add(service);
                    }
                }
            }
            return services.ToArray();
        }

        /// <summary>
        /// Sets this service Running in the table and writes the table back.
        /// </summary>
        public void Start()
        {
            if ((File.GetAttributes(table_file) & FileAttributes.ReadOnly) != 0)
            { throw new InvalidOperationException("Cannot open " + ServiceName + " service: access is denied."); }
            string[] lines = File.ReadAllLines(table_file);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Split(' ')[0].Equals(ServiceName, StringComparison.OrdinalIgnoreCase))
                { lines[i] = ServiceName + " " + ServiceControllerStatus.Running; }
            }
            File.WriteAllLines(table_file, lines);
            Status = ServiceControllerStatus.Running;
        }
    }
}
