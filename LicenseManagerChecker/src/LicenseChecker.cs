/*
 * Verifies a license stored in files under a license directory and a user data directory, and can
 * then watch the license's expiry date on a background thread. Check joins the certificate's CN
 * and disk data into one byte signature. It uses that signature to open a key store, RSA-decrypts
 * 1.dat and passes the result to the container loader for 5.dat; the license type then decides
 * which tests run. The watcher thread reads the container that Check stored, so Check must have
 * loaded one first. StopChecker and the thread coordinate through the stopping flag and two lock
 * objects.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using LicenseManagerCommon;

namespace LicenseManagerChecker
{
    public interface ILicenseChecker
    {
        bool Check();
        void CheckExpirationRegulary(int checkingTime);
        void CheckExpirationRegulary();
        void StopChecker();
        bool IsTimeLimited();
    }

    public class LicenseChecker : ILicenseChecker
    {
        /// <summary>
        /// Set by Check when the license type is 3 and returned by IsTimeLimited.
        /// </summary>
        private bool timeLimited;

        /// <summary>
        /// Replaced by each Check that gets as far as loading; Run parses its expiry date.
        /// </summary>
        private LicenseDataContainer licenseCont;

        public delegate void ExceptionOccurredHandler(Exception exc);

        public delegate void LicenseExpiredHandler();
        
        /// <summary>
        /// Requested by StopChecker and cleared again by Run when its loop ends.
        /// </summary>
        private bool stopping;
        /// <summary>
        /// Starts true and is false only while a Run loop is active.
        /// </summary>
        private bool stopped = true;
        /// <summary>
        /// Interval between expiry checks, in milliseconds as Monitor.Wait expects; the default is
        /// 30 seconds.
        /// </summary>
        private int checkingTime = 30000;
        private Thread checkerThread;

        private string userDataDirectory;
        private string licenseDir;

        private LicenseExpiredHandler licenseExpiredHandler;
        private ExceptionOccurredHandler exceptionOccurredHandler;

        /// <summary>
        /// The stopThread object pairs the Wait in Run with the Pulse in StopChecker, so a stop
        /// request wakes the thread at once instead of after a full interval; statusLock guards the
        /// flag updates in Run.
        /// </summary>
        private readonly object stopThread = new object();
        private readonly object statusLock = new object();

        public LicenseChecker(string userDataDirectory, string licenseDir)
        {
            UserDataDirectory = userDataDirectory;
            LicenseDir = licenseDir;
        }

        private string UserDataDirectory
        {
            get { return userDataDirectory; }
            set { userDataDirectory = value; }
        }

        private string LicenseDir
        {
            get { return licenseDir; }
            set { licenseDir = value; }
        }

        private bool Stopping
        {
            get { return stopping; }
            set { stopping = value; }
        }

        private bool Stopped
        {
            get { return stopped; }
            set { stopped = value; }
        }

        public bool IsStopped()
        {
            return stopped;
        }

        /*  -----------------    Checking license ----------------- */
        public bool Check()
        {
            byte[] btOVUSS = null;
            string certEmail = null;
            bool retval = false;
            string file4path = null;

            byte[] licData = null;

            try
            {
                String file5path = LicenseDir + Path.DirectorySeparatorChar + "5.dat";
                String file1path = LicenseDir + Path.DirectorySeparatorChar + "1.dat";
                // Extraction runs when either of the two license files is missing, and it unpacks
                // into the license directory itself.
                if (!File.Exists(file5path) || !File.Exists(file1path))
                {
                    String zipFilePath = LicenseDir + Path.DirectorySeparatorChar + "License.zip";
                    CryptoUtils.ExtractZipFile(zipFilePath, Path.GetDirectoryName(zipFilePath));
                }
                byte[] hddData = CryptoUtils.getHDDData();

                file4path = UserDataDirectory + Path.DirectorySeparatorChar + "4.dat";
                X509Name certificateName = CryptoUtils.loadCertFromBase64(file4path).SubjectDN;

                // IndexOf gives -1 when the subject has no CN, which is rejected below.
                int posOfCN = certificateName.GetOids().IndexOf(X509Name.CN);
                if (posOfCN < 0)
                {
                    throw new Exception("Invalid license.");
                }

                certEmail = (string)certificateName.GetValues()[posOfCN];
                byte[] email_data = Encoding.UTF8.GetBytes(certEmail);

                // For example, a 10-byte UTF-8 CN and 8 bytes of disk data give an 18-byte array,
                // with the CN at 0..9 and the disk data at 10..17. The same bytes serve as the
                // PKCS#12 password and as the machine signature compared later.
                btOVUSS = new byte[email_data.Length + hddData.Length]; // i.e. email and hdd info

                Array.Copy(email_data, 0, btOVUSS, 0, email_data.Length);
                Array.Copy(hddData, 0, btOVUSS, email_data.Length, hddData.Length);

                AsymmetricCipherKeyPair keys = CryptoUtils.loadKeyPairFromPkcs12(UserDataDirectory + Path.DirectorySeparatorChar + "3.dat", btOVUSS, certEmail);

                licData = CryptoUtils.decryptDataWithRSA(keys.Private, file1path);

                licenseCont = new LicenseDataContainer();
                licenseCont.loadFromEncryptedFile(file5path, licData);
                // Type 1 passes with no further test. Type 3 checks the date and then jumps into
                // type 2's signature test. Type 2 only tests the signature. Any other value
                // throws, and the catch turns that into false.
                switch (licenseCont.LicenseType)
                {
                    case 1:
                        retval = true;
                        break;
                    case 3:
                        timeLimited = true;
                        retval = checkLimitedOn(licenseCont);
                        if (!retval)
                        {
                            retval = false;
                            break;
                        }
                        goto case 2;
                    case 2:
                        bool iv = checkUserMachineSign(licenseCont, btOVUSS);
                        if (!iv)
                        {                            
                            retval = false;
                        }
                        else
                        {
                            retval = true;
                        }

                        break;
                    default: throw new Exception("Invalid license file.");
                }

                return retval;
            }
            catch (Exception e)
            {
                // Every failure, from missing files to a bad certificate, ends here as a printed
                // message and false, so callers can't tell the causes apart.
                Console.WriteLine(e.Message);
                return false;
            }
        }

        private bool checkUserMachineSign(LicenseDataContainer ldtCont, byte[] btUserMachineSign)
        {
            // A license not bound to the disk passes whatever the signature holds.
            if (!ldtCont.LicenseBoundToHDD)
            {
                return true;
            }
            // The lengths must match exactly, so an 18-byte signature against 17 stored bytes
            // fails before any byte is compared.
            if (ldtCont.UniqueData == null || ldtCont.UniqueData.Length <= 0 || btUserMachineSign == null ||
                btUserMachineSign.Length <= 0 || ldtCont.UniqueData.Length != btUserMachineSign.Length)
            {
                return false;
            }
            for (int i = 0; i < ldtCont.UniqueData.Length; i++)
            {
                if (ldtCont.UniqueData[i] != btUserMachineSign[i])
                {
                    return false;
                }
            }
            return true;
        }

        private bool checkLimitedOn(LicenseDataContainer ldtCont)
        {
            DateTime currentDate = DateTime.Now;
            // The date parses to midnight at the start of the given day, and the test passes only
            // while now is at or before that instant, so the license already fails during its
            // expiry day.
            DateTime expDate = DateTime.ParseExact(ldtCont.LicenseExpiresOn, "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture);            
            if (currentDate.CompareTo(expDate) <= 0)
            {                        
                return true;
            }
            return false;
        }


        /*  -----------------    Checking expiration ----------------- */
        public event LicenseExpiredHandler LicenseExpired
        {
            // Synchronized locks the instance, so concurrent subscribe and unsubscribe calls can't
            // lose a handler in the delegate combine.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { licenseExpiredHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { licenseExpiredHandler -= value; }
        }

        public event ExceptionOccurredHandler ExceptionOccurred
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { exceptionOccurredHandler += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { exceptionOccurredHandler -= value; }
        }

        protected void OnLicenseExpiration()
        {
            // The delegate is null while nobody has subscribed, so raising without subscribers
            // does nothing.
            if (licenseExpiredHandler != null)
            {
                licenseExpiredHandler();
            }
        }

        protected void OnException(Exception exc)
        {
            if (exceptionOccurredHandler != null)
            {
                exceptionOccurredHandler(exc);
            }
        }

        public void CheckExpirationRegulary(int checkingTime)
        {
            // The new interval also applies to any later start that uses the parameterless
            // overload.
            this.checkingTime = checkingTime;
            startThread();
        }

        public void CheckExpirationRegulary()
        {
            startThread();
        }

        private void startThread()
        {
            // Each call creates and starts a new thread running Run.
            checkerThread = new Thread(Run);
            checkerThread.Start();
        }

        private void Run()
        {
            DateTime expiredDate;
            expiredDate = DateTime.ParseExact(licenseCont.LicenseExpiresOn, "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture);

            try
            {
                Monitor.Enter(statusLock);
                Stopped = false;
                Monitor.Exit(statusLock);

                while (true)
                {
                    if (Stopping)
                    {
                        break;
                    }

                    DateTime currentDate = DateTime.Now;
                    // Once the date has passed, the handler fires on every pass of the loop until
                    // the checker is stopped, not just once.
                    if (expiredDate.CompareTo(currentDate) <= 0)
                    {                        
                        OnLicenseExpiration();
                    }

                    Monitor.Enter(stopThread);
                    // Wait releases stopThread while waiting and returns either on a Pulse from
                    // StopChecker or after checkingTime milliseconds.
                    Monitor.Wait(stopThread, checkingTime);
                    Monitor.Exit(stopThread);
                }
            }
            catch (Exception e)
            {
                OnException(e);
            }
            finally
            {
                Monitor.Enter(statusLock);
                Stopped = true;
                // Clearing Stopping here lets a later start run its loop instead of leaving at the
                // first test.
                Stopping = false;
                Monitor.Exit(statusLock);
            }
        }

        public void StopChecker()
        {
            Monitor.Enter(stopThread);
            Stopping = true;
            // If the thread isn't waiting at that moment, the Pulse is lost, but the thread still
            // sees Stopping at the top of its next pass.
            Monitor.Pulse(stopThread);
            Monitor.Exit(stopThread);
        }

        public bool IsTimeLimited()
        {
            return timeLimited;
        }
    }
}
