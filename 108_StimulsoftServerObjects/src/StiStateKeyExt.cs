/*
 * Advances a state key by decoding it to a number, adding one and encoding it back; if anything in
 * that throws, the key restarts as the encoding of 1.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiStateKeyExt
    {
        public static void GenerateNewStateKey(this IStiStateKey stateKey)
        {
            stateKey.StateKey = GenerateKey(stateKey.StateKey);
        }

        public static string GenerateKey(string key)
        {
            try
            {
                var id = StiTinyKeyConverter.ConvertToInt(key);
                id++;

                return StiTinyKeyConverter.ConvertFromInt(id);
            }
            catch
            {
                return StiTinyKeyConverter.ConvertFromInt(1L);
            }
        }
    }
}
