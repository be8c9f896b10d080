using System;
using System.Collections;

namespace Stimulsoft.Report.Chart
{	
	#region StiStripLine
	/// <summary>
	/// One line on an axis: ValueObject is what is shown (text or DateTime when built by the
	/// calculator) and Value is its numeric position.
	/// </summary>
	public class StiStripLine
	{
		#region Fields
		private object valueObject;
		private double valueObj;
		#endregion

		#region Properties.MarshalByRef.MarshalByValue
        /// <summary>
        /// Gets or sets a value object for this strip line.
        /// </summary>
        public object ValueObject
        {
            get
            {
                return this.valueObject;
            }
            set
            {
                this.valueObject = value;
            }
        }

        /// <summary>
        /// Gets or sets a value for this strip line.
        /// </summary>
        public double Value
        {
            get
            {
                return this.valueObj;
            }
            set
            {
                this.valueObj = value;
            }

        }
		#endregion
	
		#region Methods
        ///<summary>
        /// Creates a new instance of class StiStripLine.
        ///</summary>
        public StiStripLine(object valueObject, double value)
        {
            this.valueObject = valueObject;
            this.valueObj = value;
        }
		#endregion 
	}
	#endregion

    #region StiStripLineCalculator
    // Provides methods for calculation StripLines of Axis
    sealed internal class StiStripLineCalculator
    {
        #region Methods
        ///<summary>
        /// Get interval between StripLines
        ///</summary>
        private static double GetInterval(double interval)
        {
            // Rounds a raw interval to 1, 2 or 5 times a power of ten. Zero or negative input
            // returns its absolute value unrounded.
            double step = Math.Abs(interval);
            int power = 0;
            if (interval > 1)
            {
                // Scales down to at most 1 and counts the powers. For example, 37 becomes 0.37
                // with power 2, rounds to 0.5, then scales back up to 50.
                while (step > 1)
                {
                    step /= 10;
                    power++;
                }
                // The thresholds pick the nearest of 0.1, 0.2, 0.5 and 1 for the scaled value.
                if (step < 0.15)
                {
                    step = 0.1;
                }
                else if (step < 0.3)
                {
                    step = 0.2;
                }
                else if (step < 0.75)
                {
                    step = 0.5;
                }
                else
                {
                    step = 1;
                }
                for (; power > 0; power--)
                {
                    step *= 10;
                }
            }
            else if (interval > 0)
            {
                // Intervals in (0, 1] are scaled up instead. For example, 0.037 becomes 0.37 with
                // power 1, rounds to 0.5 and returns 0.05.
                while (step * 10 < 1)
                {
                    step *= 10;
                    power++;
                }
                if (step < 0.15)
                {
                    step = 0.1;
                }
                else if (step < 0.3)
                {
                    step = 0.2;
                }
                else if (step < 0.75)
                {
                    step = 0.5;
                }
                else
                {
                    step = 1;
                }
                for (; power > 0; power--)
                {
                    step /= 10;
                }
            }
            return step;
        }

        /// <summary>
        /// Get interval between StripLines
        /// </summary>
        internal static double GetInterval(double minValue, double maxValue, int num)
        {
            // Equal bounds have no span to divide, so there is no interval. For example, 0 to 100
            // with num 4 gives 25, which rounds to 20.
            if (maxValue == minValue)
                return 0;

            return GetInterval((maxValue - minValue) / num);
        }

        /// <summary>
        /// Get StripLines
        /// </summary>
        internal static StiStripLines GetStripLines(
            bool startFromZero,
            double minValue, double maxValue, double step, bool asDateTimeValue)
        {
            StiStripLines stripLines = new StiStripLines();
            if (minValue == maxValue) return stripLines;
            // decimal keeps repeated additions of steps like 0.1 exact, where double would drift.
            // The casts throw OverflowException for NaN, infinity or out-of-range values, and a
            // zero step throws DivideByZeroException below.
            decimal min = (decimal)minValue,
                max = (decimal)maxValue,
                stp = (decimal)step,
                tmp = 0;
            // Truncates min toward zero to a multiple of the step. The int cast throws
            // OverflowException if the quotient exceeds the int range.
            tmp = (decimal)((int)(min / stp)) * stp;
            // Walks down until tmp + stp is at or below min, so the first line is the largest
            // multiple at or below min. For example, min 3 with step 2 starts the lines at 2.
            for (; min < (tmp + stp); tmp -= stp) ;
            // Stops after the first multiple at or above max, so the lines span the whole range: 0
            // to 10 by 2 gives 0, 2, ... 10.
            while (tmp < max)
            {
                tmp += stp;
                if (asDateTimeValue)
                {
                    // Inserting at index 0 leaves the list in descending order, largest value
                    // first. Date axes read the value as an OLE Automation date.
                    stripLines.Insert(0, new StiStripLine(DateTime.FromOADate((double)tmp), (double)tmp));
                }
                else
                {
                    // The label is the decimal's own text form under the current culture.
                    stripLines.Insert(0, new StiStripLine(tmp.ToString(), (double)tmp));
                }
            }
            return stripLines;
        }
        #endregion
    }
    #endregion

    #region StiStripLines (list)
    /// <summary>
    /// Represents the collections of StripLines.
    /// </summary>
    public class StiStripLines : System.Collections.CollectionBase
    {
        #region Methods
        /// <summary>
        /// Add a new StripLine using the specified values.
        /// </summary>
        public void Add(object valueObject, double value)
        {
            Add(new StiStripLine(valueObject, value));
        }

        /// <summary>
        /// Add a new StripLine using the specified values.
        /// </summary>
        public void Add(StiStripLine line)
        {
            this.List.Add(line);
        }


        /// <summary>
        /// Add a range of StripLines to the collection.
        /// </summary>
        public void AddRange(StiStripLine[] lines)
        {
            // Throws NullReferenceException when lines is null.
            foreach (StiStripLine line in lines)
                Add(line);
        }

        /// <summary>
        /// Determines whether the collection contains the specified value.
        /// </summary>
        public bool Contains(StiStripLine value)
        {
            return this.List.Contains(value);
        }

        /// <summary>
        /// Searches for the specified StripLine and returns the index of it. 
        /// </summary>
        public int IndexOf(StiStripLine value)
        {
            return this.List.IndexOf(value);
        }

        /// <summary>
        /// Inserts an element into the StripLine at the specified index.
        /// </summary>
        public void Insert(int index, StiStripLine value)
        {
            this.List.Insert(index, value);
        }

        /// <summary>
        /// Removes specified StripLine.
        /// </summary>
        public void Remove(StiStripLine value)
        {
            this.List.Remove(value);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the StripLine at a specified index.
        /// </summary>
        public StiStripLine this[int index]
        {
            get
            {
                return ((StiStripLine)(this.List[index]));
            }
            set
            {
                this.List[index] = value;
            }
        }
        #endregion 
    }

    #endregion
}
