// Stand-in for ClickOnce's System.Deployment.Application.ApplicationDeployment, which Mono lacks
// (its System.Deployment.dll is empty). The program is never deployed by ClickOnce here.
namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The program is not deployed by ClickOnce."); }
        }

        public bool IsFirstRun
        {
            get { return false; }
        }
    }
}
