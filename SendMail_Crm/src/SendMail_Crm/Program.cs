/*
 * Runs the process as a Windows service, passing one RemaidMail instance to ServiceBase.Run, which
 * blocks until the service stops.
 */
using System.Windows.Forms;
using System.ServiceProcess;
namespace SendMail_Crm
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new RemaidMail() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
