/*
 * Tests write access to a registry key under HKEY_LOCAL_MACHINE by creating and deleting a
 * throwaway subkey. It returns true only if every step succeeds; otherwise it returns false and
 * puts the exception message in ExceptionText.
 */
using System;
using Microsoft.Win32;

namespace C99ConnectApp
{
    public class CheckRegistry
    {
        public static bool CanWriteToKMGIOKey(out string ExceptionText)
        {
            string  dummyKeyName = "BlaBla_irgendeinen_Key_anlegen";
            string  kmgioRegKeyPath = @"Software\Zenlelio\CMM\KMGIODLL";
            bool result = false;
            // Stays empty on success, so callers can show it only when the result is false.
            ExceptionText = "";

            try
            {

                RegistryKey HKLM = Registry.LocalMachine;
                // OpenSubKey returns null when the key is missing, so the next line then throws
                // NullReferenceException, which is caught and reported like a denied write.
                RegistryKey kmgioKey = HKLM.OpenSubKey(kmgioRegKeyPath, true);
                kmgioKey.CreateSubKey(dummyKeyName);
                kmgioKey.DeleteSubKey(dummyKeyName);
                kmgioKey.Close();
                HKLM.Close();
                result = true;
            }
            catch (Exception e)
            {
                ExceptionText = e.Message;
            }

            return result;
        }
    }
}
