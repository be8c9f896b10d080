namespace Stimulsoft.Form.Pdf.Export.Utils
{
    /// <summary>
    /// Defines the contract for a checksum generator 
    /// </summary>
    internal interface IChecksum
    {
        /// <summary>
        /// Resets the checksum generator to its initial state
        /// </summary>
        void Reset();

        /// <summary>
        /// Updates the checksum with a the value of a byte
        /// </summary>
        /// <param name="bval">The updating value</param>
        void Update(int bval);

        /// <summary>
        /// Updates the checksum with the bytes passed in the array
        /// </summary>
        /// <param name="buffer">The source byte array</param>
        void Update(byte[] buffer);

        /// <summary>
        /// Updates the checksum with a portion of the bytes passed in the array
        /// </summary>
        /// <param name="buf">The source byte array</param>
        /// <param name="off">The argument offset in the buffer array</param>
        /// <param name="len">The number of bytes to use as input</param>
        void Update(byte[] buf, int off, int len);

        /// <summary>
        /// Returns the data checksum computed so far.
        /// </summary>
        long Value
        {
            // Value may be read at any time without resetting; call Reset to start a new sum.
            get;
        }
    }
}
