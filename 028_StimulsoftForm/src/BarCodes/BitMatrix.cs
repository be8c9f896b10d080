/*
 * Holds a width-by-height grid of on/off cells packed into ints, 32 cells per int. The cells are
 * stored row by row, and each row is padded up to a whole number of ints so the indexer can find
 * any cell by arithmetic alone.
 */
namespace Stimulsoft.Form.BarCodes
{
    #region Class BitMatrix

    internal sealed class BitMatrix
    {
        private readonly int width;

        private readonly int height;

        private readonly int rowSize;

        private readonly int[] bits;

        internal int Width
        {
            get
            {
                return this.width;
            }
        }

        internal int Height
        {
            get
            {
                return this.height;
            }
        }

        internal BitMatrix(int dimension)
            : this(dimension, dimension)
        {
        }

        internal BitMatrix(int width, int height)
        {
            if (width < 1 || height < 1)
            {
                throw new System.ArgumentException("Both dimensions must be greater than 0");
            }
            this.width = width;
            this.height = height;
            // This is the ceiling of width/32: a width of 33 gives (33+31)>>5 = 2 ints per row,
            // and the second int uses only bit 0.
            this.rowSize = (width + 31) >> 5;
            this.bits = new int[rowSize * height];
        }

        internal bool this[int x, int y]
        {
            get
            {
                // For x=40 and y=1 with a rowSize of 2, the index is 1*2+1 = 3 and the bit is
                // 40&31 = 8.
                int num = y * this.rowSize + (x >> 5);
                // Casting to uint makes the shift logical, so reading bit 31 does not pull sign
                // bits in before the mask.
                return ((int)((uint)this.bits[num] >> (x & 31)) & 1) != 0;
            }
            set
            {
                if (value)
                {
                    int num = y * this.rowSize + (x >> 5);
                    this.bits[num] |= 1 << (x & 31);
                    return;
                }
                int num2 = y * this.rowSize + x / 32;
                this.bits[num2] &= ~(1 << (x & 31));
            }
        }
    }

    #endregion
}
