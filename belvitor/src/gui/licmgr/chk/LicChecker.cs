/*
 * Validates the installed license and then watches its expiry date. Check finds License.dat,
 * trying the personal license directory before the manager directory. It decrypts the file with a
 * key built from the root certificate and stored random data, then copies the license fields into
 * AppSettings. Next it enforces host name, IP address and expiry limits, updates the company
 * record, and starts a one-time background activation if the license was never activated.
 * CheckExpirationRegulary starts a polling thread that raises LicenseExpired, and StopChecker
 * wakes both threads so they can end. The polling thread reads licData, which Check sets, so Check
 * must run first for expiry to be detected.
 */
using System;
using System.IO;
using System.Threading;

using Org.BouncyCastle.X509;

using belvitor.gui.licmgr.com;
using belvitor.gui.tools;
using belvitor.gui.service.request;
using belvitor.gui.settings;
using belvitor.db.dao;
using belvitor.db.model;
using HibernateUtil = belvitor.db.HibernateUtil;

namespace belvitor.gui.licmgr.chk
{
    delegate void ExceptionOccurredHandler(Exception e);
    delegate void LicenseExpiredHandler();

    class LicChecker
    {
        // Declare the Expired event
        internal event LicenseExpiredHandler LicenseExpired;
        internal event ExceptionOccurredHandler ExceptionOccurred;

        /// <summary>
        /// Stopping is a stop request set by StopChecker. Stopped stays true until Run begins and
        /// is set back when Run ends.
        /// </summary>
        bool stopping = false;
        bool stopped = true;
        /// <summary>
        /// Both values are milliseconds: the expiry polling interval (30 s) and the delay before
        /// online activation (20 s).
        /// </summary>
        int checkingTime = 30000;
        int actTime = 20000;
        LicDataCont licData;
        Thread checkerThread = null;
        Thread actThread = null;

        /// <summary>
        /// stopThread paces the polling loop, statusLock guards the flag updates made in Run, and
        /// actLock holds the activation delay; StopChecker pulses stopThread and actLock.
        /// </summary>
        readonly object stopThread = new object();
        readonly object statusLock = new object();
        readonly object actLock = new object();

        // Constructor
        internal LicChecker()
        {
            // nothing to do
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

        internal bool IsStopped()
        {
            return stopped;
        }

        internal bool Check()
        {
            try
            {
                // Check for license file
                String licPath = Globals.GetLicPersonalDir() + Path.DirectorySeparatorChar + "License.dat";

                if (!File.Exists(licPath))
                {
                    licPath = Globals.GetLicManagerDir() + Path.DirectorySeparatorChar + "License.dat";
                    if (!File.Exists(licPath))
                    {
                        return false;
                    }
                }

                // Load license contents as byte maps
                byte[] licDataEnc;
                byte[] iv;
                // The loader fills the encrypted payload and IV. The returned status byte must
                // equal 18 once its top bit is masked: for example 0x92 & 0x7F = 0x12 = 18 passes.
                byte licStatus = LicUtils.LoadLicenseFile(licPath, 18, out licDataEnc, out iv);

                if ((licStatus & 0x7F) != 18)
                    return false;

                // Get rnd data from settings
                String rndDataString = AppSettings.ProRndData;

                if (rndDataString == null || rndDataString.Length == 0)
                    return false;

                // Decrypt with certificate
                byte[] rndData = Convert.FromBase64String(rndDataString);
                X509Certificate cert = LicUtils.GetRootCert();

                // The first 16 bytes of the certificate signature form an AES key. That key
                // decrypts the stored random data into keyProt, and keyProt in turn decrypts the
                // IV to give the license key.
                byte[] key = new byte[16];
                Array.Copy(cert.GetSignature(), key, key.Length);

                // Decrypt random data
                byte[] keyProt = CryptoUtils.decryptDataWithAES(key, rndData);

                // Decrypt license key
                byte[] licData = CryptoUtils.decryptDataWithAES(keyProt, iv);

                // Populate license object
                this.licData = new LicDataCont();
                this.licData.LoadFromEncryptedData(licDataEnc, licData);

                if (this.licData.ProductID != 4)
                    return false;

                // These settings are written before the host and expiry checks, so they stay
                // filled in even when Check later returns false.
                AppSettings.ProVendorID = this.licData.VendorID;
                AppSettings.ProOrderNo = this.licData.OrderNum;
                AppSettings.ProOrderDate = this.licData.OrderDate;
                AppSettings.ProRegName = this.licData.RegName;
                AppSettings.ProRegEmail = this.licData.RegEmail;
                AppSettings.ProRegQty = this.licData.RegQty;
                AppSettings.ProRegIdx = this.licData.RegLicNo;
                AppSettings.ProRegHash = this.licData.RegHash;
                AppSettings.ProKeyHash = this.licData.KeyHash;
                AppSettings.ProExpDate = this.licData.ExpiresOn;

                // Check host name or local address
                if (this.licData.AddData1 != null && this.licData.AddData1.Length > 0)
                {
                    String hostName = NetUtils.GetLocalHostName();

                    // The binding is enforced only when the local lookup returns a value; an empty
                    // or null host name lets the check pass.
                    if (hostName != null && hostName.Length > 0 && !this.licData.AddData1.Equals(hostName))
                        return false;
                }

                if (this.licData.AddData2 != null && this.licData.AddData2.Length > 0)
                {
                    String hostAddr = NetUtils.GetLocalHostIP();

                    if (hostAddr != null && hostAddr.Length > 0 && !this.licData.AddData2.Equals(hostAddr))
                        return false;
                }

                // Check expiration
                if (this.licData.ExpiresOn != DateTime.MinValue && this.licData.ExpiresOn < DateTime.Today)
                    return false;

                // Activate online?
                if (this.licData.ActivatedOn == DateTime.MinValue)
                {
                    // startActThread does nothing once a thread exists, so repeated calls to Check
                    // start at most one activation.
                    startActThread();
                }

                // Reached only after every check has passed.
                UpdateCompanySettings();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        // Protected method to handle the Expired event
        protected void OnLicenseExpiration()
        {
            if (LicenseExpired != null) LicenseExpired();
        }

        protected void OnException(Exception exc)
        {
            if (ExceptionOccurred != null) ExceptionOccurred(exc);
        }

        internal void CheckExpirationRegulary(int checkingTime)
        {
            // Run reads the interval before each wait, so a new value takes effect at the next
            // pause.
            this.checkingTime = checkingTime;

            startThread();
        }

        internal void CheckExpirationRegulary()
        {
            startThread();
        }

        private void startThread()
        {
            // The field is never reset, so later calls do nothing, even after the thread has
            // ended.
            if (checkerThread != null)
                    return;

            checkerThread = new Thread(new ThreadStart(Run));
            checkerThread.Start();
        }

        private void Run()
        {
            try
            {
                Monitor.Enter(statusLock);
                Stopped = false;
                Monitor.Exit(statusLock);

                // The loop checks Stopping at the top of each pass. The finally block sets Stopped
                // true and clears Stopping, which lets a later stop request be recognized again.
                for (; ; )
                {
                    if (Stopping)
                        break;

                    // Fires on every pass once the license has expired, for example every 30 s,
                    // not just once.
                    if (licData != null && licData.ExpiresOn != DateTime.MinValue && licData.ExpiresOn < DateTime.Today)
                    {
                        OnLicenseExpiration();
                    }

                    Monitor.Enter(stopThread);
                    // Wait releases the lock and returns either on the timeout or early when
                    // StopChecker pulses.
                    Monitor.Wait(stopThread, checkingTime);
                    Monitor.Exit(stopThread);
                }                    
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
            finally
            {
                Monitor.Enter(statusLock);
                Stopped = true;
                Stopping = false;
                Monitor.Exit(statusLock);
            }
        }

        internal void StopChecker()
        {
            // The flag is set before pulsing, so the woken thread breaks out when it loops.
            Stopping = true;
            Monitor.Enter(stopThread);
            Monitor.Pulse(stopThread);
            Monitor.Exit(stopThread);
            // Also cuts the activation delay short; RunActivate then returns because Stopping is
            // set.
            Monitor.Enter(actLock);
            Monitor.Pulse(actLock);
            Monitor.Exit(actLock);
        }

        private void startActThread()
        {
            if (actThread != null)
                return;

            actThread = new Thread(new ThreadStart(RunActivate));
            actThread.Start();
        }

        private void RunActivate()
        {
            try
            {

                Monitor.Enter(actLock);
                Monitor.Wait(actLock, actTime);
                Monitor.Exit(actLock);

                // Already stopped?
                if (Stopping || Stopped)
                    return;

                // Check for license file
                String licPath = Globals.GetLicPersonalDir() + Path.DirectorySeparatorChar + "License.dat";

                if (!File.Exists(licPath))
                {
                    licPath = Globals.GetLicManagerDir() + Path.DirectorySeparatorChar + "License.dat";
                    if (!File.Exists(licPath))
                    {
                        return;
                    }
                }

                // Load license file
                byte[] licDataArr = File.ReadAllBytes(licPath);
                String licEnc = Convert.ToBase64String(licDataArr);

                // Get rnd data from settings
                String rndDataString = AppSettings.ProRndData;

                if (rndDataString == null || rndDataString.Length == 0)
                    return;

                // Decrypt with certificate
                byte[] rndData = Convert.FromBase64String(rndDataString);
                X509Certificate cert = LicUtils.GetRootCert();

                byte[] key = new byte[16];
                Array.Copy(cert.GetSignature(), key, key.Length);

                // Decrypt random data
                byte[] keyProt = CryptoUtils.decryptDataWithAES(key, rndData);

                // Encrypt random data with public key
                Org.BouncyCastle.Crypto.AsymmetricKeyParameter pubKey = cert.GetPublicKey();

                // keyProt is re-encrypted with the certificate's RSA public key so that it can be
                // sent to the server.
                byte[] prot = CryptoUtils.encryptDataWithRSA( pubKey, keyProt );
                String keyEnc = Convert.ToBase64String(prot);

                // Get host name and local address
                String hostName = NetUtils.GetLocalHostName();
                String hostAddr = NetUtils.GetLocalHostIP();
                Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                String appVers = ver.ToString();

                // Prepare service object
                RequestLicence svc = new RequestLicence();

                // Set proxy
                System.Net.IWebProxy proxy = NetUtils.GetWebProxy();

                if (proxy != null)
                {
                    svc.Proxy = proxy;
                }

                // Call server
                licEnc = svc.ActivateLicense2(licEnc, keyEnc, hostName, hostAddr, appVers);

                // An empty reply raises an error with a localized message; the catch block logs it
                // and leaves the file unchanged.
                if (licEnc == null || licEnc.Length == 0)
                {
                    throw new Exception(LangUtils.GetResString("lmLicActError"));
                }

                licDataArr = Convert.FromBase64String(licEnc);
                // Overwrites the same file it read, so the activated license is picked up by the
                // next Check.
                File.WriteAllBytes(licPath, licDataArr);

            }
            catch (Exception ex)
            {
                // Activation errors are only logged; they are not raised through
                // ExceptionOccurred.
                Globals.LogError(ex);
            }
        }

        private void UpdateCompanySettings()
        {

            long vendorID = AppSettings.ProVendorID;
            string orderNum = AppSettings.ProOrderNo;
            string regHash = AppSettings.ProRegHash;
            string regName = AppSettings.ProRegName;
            int regQty = AppSettings.ProRegQty;
            // Combines vendor, order number and quantity; for example 12, "A7" and 5 give
            // "12|A7|5".
            string companyHash = vendorID.ToString() + "|" + orderNum + "|" + regQty;

            // Update the company
            CompanySettings companySettings = HibernateUtil.CompanySettings;
            // The record is saved only when it is new (csID 0) or when its name, license hash or
            // company hash differs from the license.
            if (companySettings == null || companySettings.csID == 0 ||
                companySettings.csCompanyName != regName ||
                companySettings.csLicenseHash != regHash ||
                companySettings.csCompanyHash != companyHash)
            {
                companySettings.csCompanyName = regName;
                companySettings.csLicenseHash = regHash;
                companySettings.csCompanyHash = companyHash;

                BaseDAO.SaveData(companySettings);
            }            
        }

        /// <summary>
        /// Returns false until Check has loaded a license, and also when the license has no expiry
        /// date.
        /// </summary>
        internal bool IsTimeLimited()
        {
            return licData != null && licData.ExpiresOn != DateTime.MinValue;
        }

    }
}
