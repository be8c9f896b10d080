/*
 * Looks for signs that code in the process has been rewritten to interfere with license checks,
 * and each check reports true when it finds one. Two signals come from loaded code: Harmony's list
 * of patched methods, filtered by IsCriticalMethod, and whether MonoMod detour assemblies or a
 * native Detours module are present. Another asks the platform RSA verifier to accept a signature
 * that cannot be valid. The Harmony and RSA checks share one lock and run at most once per ten
 * seconds each. Throttled or failed calls report false, as does every check when no license key is
 * set.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Resources;


namespace Stimulsoft.Base.Licences
{
    internal class StiLicenseConductor
    {
        /// <summary>
        /// Serializes both throttled checks so one thread at a time reads and writes their
        /// timestamps.
        /// </summary>
        private static readonly object lockedObject = new object();
        private static DateTime? lastHarmonyCheck;
        private static DateTime? lastWrongLicenseCheck;
        /// <summary>
        /// Minimum gap between runs of each throttled check; calls inside the gap return false
        /// without checking.
        /// </summary>
        private static readonly TimeSpan checkInterval = TimeSpan.FromSeconds(10);
        
        
        /// <summary>
        /// Reaches Harmony only through reflection, so no Harmony reference is needed; true means
        /// at least one patched method passes IsCriticalMethod.
        /// </summary>
        internal static bool ValidateHarmonyPatches()
        {
            if (StiLicense.LicenseKey == null) return false;
            
            lock (lockedObject)
            {
                // Check if enough time has passed since last check
                if (lastHarmonyCheck.HasValue && 
                    DateTime.UtcNow - lastHarmonyCheck.Value < checkInterval)
                {
                    return false;
                }
                
                try
                {
                    // Null means Harmony's assembly can't be resolved under that name, so there is
                    // nothing to inspect.
                    var harmonyAsm = Type.GetType("HarmonyLib.Harmony, 0Harmony");
                    if (harmonyAsm == null) return false;
            
                    var getPatchedMethods = harmonyAsm.GetMethod("GetAllPatchedMethods", 
                        BindingFlags.Public | BindingFlags.Static);
                    
                    if (getPatchedMethods == null) return false;
            
                    var methods = getPatchedMethods.Invoke(null, null) as IEnumerable;
                    if (methods == null) return false;
            
                    foreach (var method in methods)
                    {
                        var methodBase = method as MethodBase;
                        if (methodBase != null && IsCriticalMethod(methodBase))
                        {
                            return true;
                        }
                    }
                    
                    return false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // Runs on every path inside the try, including early returns and exceptions,
                    // so even a run that found no Harmony starts a new ten-second wait.
                    lastHarmonyCheck = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Matches by case-insensitive substrings, so a patched method named ValidateKey on any
        /// type matches through "validate", as does any method on a type whose name contains
        /// "License".
        /// </summary>
        private static bool IsCriticalMethod(MethodBase method)
        {
            if (method?.DeclaringType == null) return false;
                
            var typeName = method.DeclaringType.Name.ToLowerInvariant();
            var methodName = method.Name.ToLowerInvariant();
            var fullTypeName = method.DeclaringType.FullName?.ToLowerInvariant() ?? "";
            
            return typeName.Contains("rsa") ||
                   typeName.Contains("crypto") ||
                   typeName.Contains("license") ||
                   methodName.Contains("verify") ||
                   methodName.Contains("validate") ||
                   fullTypeName.Contains("security.cryptography");
        }


        /// <summary>
        /// With a key set: true where MonoMod's runtime detours are loaded in the program (they can patch its methods).
        /// </summary>
        internal static bool ValidateMonoModPatches()
        {
            if (StiLicense.LicenseKey == null) return false;

            try
            {
                // Only the presence of the assembly counts; whether any detour was applied is not
                // examined.
                return AppDomain.CurrentDomain.GetAssemblies()
                    .Any(a => a.GetName().Name.StartsWith("MonoMod.RuntimeDetour", StringComparison.OrdinalIgnoreCase));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// With a key set: true where the native Detours library is loaded in the process.
        /// </summary>
        internal static bool ValidateDetourPatches()
        {
            if (StiLicense.LicenseKey == null) return false;

            try
            {
                // Compares module file names by case-insensitive prefix; an exception while
                // listing modules is treated as nothing found.
                return System.Diagnostics.Process.GetCurrentProcess().Modules.Cast<System.Diagnostics.ProcessModule>()
                    .Any(m => m.ModuleName.StartsWith("detours", StringComparison.OrdinalIgnoreCase));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True means the RSA verifier accepted data it should have rejected.
        /// </summary>
        internal static bool ValidateWrongLicenseKey()
        {
            if (StiLicense.LicenseKey == null) return false;
            
            lock (lockedObject)
            {
                // Check if enough time has passed since last check
                if (lastWrongLicenseCheck.HasValue && 
                    DateTime.UtcNow - lastWrongLicenseCheck.Value < checkInterval)
                {
                    return false;
                }
                
                try
                {
                    // Generate new random seed
                    var seed = (int)(DateTime.UtcNow.Millisecond + (DateTime.UtcNow.Second * 1000));
                    // The seed comes from the current time within the minute, ranging from 0 to
                    // 59999; at 12.345 seconds it is 12345.
                    Random rnd = new Random(seed);
                    
                    // Создаем случайные данные для теста
                    int byteCount = rnd.Next(16, 64);
                    // Between 16 and 63 bytes of data, since Next excludes its upper bound.
                    byte[] randomData = new byte[byteCount];
                    rnd.NextBytes(randomData);
                    
                    // Создаем "поддельную" лицензию
                    int fakeLicenseSize = rnd.Next(1, 8);
                    // The signature is only 1 to 7 bytes, far shorter than the 128 bytes a
                    // 1024-bit RSA signature occupies, so an unaltered verifier can't accept it.
                    byte[] fakeLicense = new byte[fakeLicenseSize];
                    rnd.NextBytes(fakeLicense);
                    
                    // Попытка проверить лицензию с несуществующим открытым ключом
                    using (var rsa = RSA.Create())
                    {
                        // Setting the size fixes the expected signature length that the short
                        // random signature fails to meet.
                        rsa.KeySize = 1024;
                        
                        // Попытка сделать ложную проверку подписи через штатный интерфейс RSA
                        bool result = rsa.VerifyData(randomData, fakeLicense, 
                            HashAlgorithmName.SHA256, 
                            RSASignaturePadding.Pkcs1);
                            
                        // Проверка не должна успеть пройти. Если результат true - возможна вредоносная патчинг DLL
                        // Вероятность случайного verified = true почти нулевая
                        if (result)
                        {
                            return true;
                        }
                    }
                    
                    return false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // As in the Harmony check, the timestamp is recorded whatever the outcome, so
                    // failed runs also start the ten-second wait.
                    lastWrongLicenseCheck = DateTime.UtcNow;
                }
            }
        }
    }
}
