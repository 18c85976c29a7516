/*
 * Builds a short machine identification code from hardware data read through WMI.
 * GetUniqeSystemCode asks GetSystemInformation for the processor ID and motherboard serial number,
 * hashes them with MD5, and encodes the hash as URL-safe text trimmed to 16 characters. GetCcHas
 * and ReplaceStr then add a digit-free checksum between the two halves of that text, in swapped
 * order. The result is kept in a static field, so the hardware is only queried and hashed on the
 * first successful call.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Web;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace Drabera.Logic
{
    public class SystemInfo
    {
        /// <summary>
        /// Holds the computed code; GetUniqeSystemCode fills it and returns it on every later call
        /// while it is non-empty.
        /// </summary>
        static string uniqeSysCode;

        /// <summary>
        /// Each read calls GetUniqeSystemCode, so it shares that method's cache.
        /// </summary>
        public static string UniqeSysCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetUniqeSystemCode(); }
        }

        /// <summary>
        /// Return system code
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUniqeSystemCode()
        {
            // After the first call the cached code is returned without running any WMI queries.
            if (!String.IsNullOrEmpty(uniqeSysCode))
                return uniqeSysCode;
            SystemInformation sysInfo = GetSystemInformation();
            // Fields that GetSystemInformation could not fill are null and add nothing to the
            // concatenated text. Encoding.Default uses the system's ANSI code page.
            byte[] md5cpu = Encoding.Default.GetBytes(sysInfo.CPUId + sysInfo.MotherboardSerialNumber);
            byte[] hashValuecpu = null;
            using (MD5 md5Hash = MD5.Create())
            {
                hashValuecpu = md5Hash.ComputeHash(md5cpu);
            }
            // UrlTokenEncode turns the 16-byte MD5 hash into 23 characters. That is the Base64
            // text with '-' and '_' in place of '+' and '/', and a padding-count digit in place of
            // the '=' characters.
            string urlsafeCpu = HttpServerUtility.UrlTokenEncode(hashValuecpu);
            urlsafeCpu = urlsafeCpu.Replace("=", "");
            // For a 23-character token this loop never runs; it only repeats shorter text until it
            // reaches 16 characters.
            while (urlsafeCpu.Length < 16)
            {
                urlsafeCpu += urlsafeCpu;
            }
            urlsafeCpu = urlsafeCpu.Substring(0, 16);
            string tCC = GetCcHas(urlsafeCpu);
            // With token characters T0..T15, the code is T8..T15, then the checksum, then T0..T7.
            // The checksum is 3 or 4 digits, so the code is 21 or 22 characters long.
            uniqeSysCode = urlsafeCpu.Substring(8, 8) + ReplaceStr(tCC) + urlsafeCpu.Substring(0, 8);
            return uniqeSysCode;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static string ReplaceStr(string id)
        {
            // Each decimal digit becomes a fixed letter, for example "+1040+" becomes "+krlr+".
            // The '+' signs stay, so the checksum part contains no digits.
            id = id.Replace('0', 'r');
            id = id.Replace('1', 'k');
            id = id.Replace('2', 'N');
            id = id.Replace('3', 'T');
            id = id.Replace('4', 'l');
            id = id.Replace('5', 'p');
            id = id.Replace('6', 'Q');
            id = id.Replace('7', 'S');
            id = id.Replace('8', 'y');
            id = id.Replace('9', 'i');
            return id;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetCcHas(string id)
        {
            // Adds up the UTF-16 code of every character. Sixteen 'A' characters (65 each) give
            // 1040, formatted as "+1040+". With Base64url characters ('-' is 45, 'z' is 122),
            // sixteen characters sum to between 720 and 1952.
            int cIdSum = 0;
            char[] idTab = id.ToCharArray();
            foreach (var item in idTab)
            {
                cIdSum += item;
            }
            return string.Format("+{0}+", cIdSum);
        }

        /// <summary>
        /// return system information
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SystemInformation GetSystemInformation()
        {
            // Five WMI classes are read in this order: processor, physical memory, baseboard,
            // video controller, operating system. Only the first instance of each is used, except
            // memory.
            SystemInformation sysInfo = new SystemInformation();

            ManagementObject mo = null;
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            ManagementObjectCollection queryCollection = query.Get();
            try
            {
                if (queryCollection.Count > 0)
                {
                    mo = queryCollection.Cast<ManagementObject>().First();

                    sysInfo.CPU = mo.Properties["Name"].Value.ToString();
                    sysInfo.CPUId = mo.Properties["ProcessorId"].Value.ToString();
                    sysInfo.CPUSpeed = mo.Properties["MaxClockSpeed"].Value.ToString();
                }

                mo.Dispose();
                queryCollection.Dispose();
                query.Dispose();

                query = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");
                queryCollection = query.Get();

                long mems = 0;
                // Adds the Capacity of every memory module, in bytes. For example, two
                // 4294967296-byte modules give "8589934592".
                foreach (var item in queryCollection)
                {
                    mems += Int64.Parse(item.Properties["Capacity"].Value.ToString());
                }
                sysInfo.Memory = mems.ToString();

                mo.Dispose();
                queryCollection.Dispose();
                query.Dispose();

                query = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
                queryCollection = query.Get();

                if (queryCollection.Count > 0)
                {
                    mo = queryCollection.Cast<ManagementObject>().First();

                    sysInfo.Motherboard = mo.Properties["Manufacturer"].Value.ToString();
                    sysInfo.MotherboardModel = mo.Properties["Product"].Value.ToString();
                    sysInfo.MotherboardSerialNumber = mo.Properties["SerialNumber"].Value.ToString();

                }

                mo.Dispose();
                queryCollection.Dispose();
                query.Dispose();

                query = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
                queryCollection = query.Get();

                if (queryCollection.Count > 0)
                {
                    mo = queryCollection.Cast<ManagementObject>().First();

                    sysInfo.Display = mo.Properties["Name"].Value.ToString();
                    sysInfo.DisplayMemory = mo.Properties["AdapterRAM"].Value.ToString();
                    sysInfo.DisplayResolation = String.Format("{0} x {1} x {2} bit", mo.Properties["CurrentHorizontalResolution"].Value, mo.Properties["CurrentVerticalResolution"].Value, mo.Properties["CurrentBitsPerPixel"].Value);
                }

                mo.Dispose();
                queryCollection.Dispose();
                query.Dispose();

                query = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                queryCollection = query.Get();

                if (queryCollection.Count > 0)
                {
                    mo = queryCollection.Cast<ManagementObject>().First();

                    sysInfo.OS = mo.Properties["Name"].Value.ToString();
                    sysInfo.OSVersion = mo.Properties["Version"].Value.ToString();
                    // OSArchitecture has its own try block. If reading it throws, the field is set
                    // to "" and the service pack step still runs.
                    try
                    {
                        sysInfo.OSArchitecture = mo.Properties["OSArchitecture"].Value.ToString();
                    }
                    catch
                    {
                        sysInfo.OSArchitecture = "";
                    }
                    sysInfo.OSSp = String.Format("{0} {1}", mo.Properties["ServicePackMajorVersion"].Value, mo.Properties["ServicePackMinorVersion"].Value);
                }

                mo.Dispose();
                queryCollection.Dispose();
                query.Dispose();
            }
            catch { }

            return sysInfo;
        }

        /// <summary>
        /// Plain data holder; every value is the text form of a WMI property, or null if it was
        /// never read.
        /// </summary>
        public class SystemInformation
        {
            public string CPU;
            public string CPUId;
            public string CPUSpeed;
            public string Memory;
            public string Display;
            public string DisplayMemory;
            public string DisplayResolation;
            public string Motherboard;
            public string MotherboardModel;
            public string MotherboardSerialNumber;
            public string OS;
            public string OSVersion;
            public string OSArchitecture;
            public string OSSp;
        }
    }

}
