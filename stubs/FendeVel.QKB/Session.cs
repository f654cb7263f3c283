// Stand-in for the QKB library session: Session, opened on a QKB folder.
using System.IO;

namespace FendeVel.QKB
{
    public class Session : ISession
    {
        private QkbFolder qkb;

        private Session(string path)
        {
            qkb = new QkbFolder(path);
        }

        public static ISession Open(string qkbPath)
        {
            if (!Directory.Exists(qkbPath))
            {
                throw new DirectoryNotFoundException(string.Format("The QKB folder '{0}' does not exist.", qkbPath));
            }
            return new Session(qkbPath);
        }

        public IQKB QKB
        {
            get
            {
                if (qkb == null)
                {
                    throw new System.ObjectDisposedException("Session");
                }
                return qkb;
            }
        }

        public void Dispose()
        {
            qkb = null;
        }
    }
}
