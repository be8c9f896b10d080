using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Security.AccessControl.Core.Native
{
	/// <summary>
	/// Implements an enumerator of COM objects.
	/// </summary>
	/// <typeparam name="T">Type of object to provide.</typeparam>
	/// <typeparam name="TIn">Type of object to convert from.</typeparam>
	internal class ComEnumerator<T, TIn> : IEnumerator<T>
		where T : class
		where TIn : class
	{
		/// <summary>
		/// Converter from input object to output object.
		/// </summary>
		protected readonly Func<TIn, T> converter;

		/// <summary>
		/// The underlying enumerator of input objects.
		/// </summary>
		protected IEnumerator<TIn> iEnum;

		/// <summary>
		/// Initializes an instance of a collection that is a wrapped a COM object collection.
		/// </summary>
		/// <param name="getCount">Function to return the count of items in the collection.</param>
		/// <param name="indexer">Function to return an item at a specific position (1-indexed).</param>
		/// <param name="converter">Method to convert an input object type to the output type.</param>
		public ComEnumerator(Func<int> getCount, Func<int, TIn> indexer, Func<TIn, T> converter)
		{
			// The local iterator is lazy, so getCount and indexer run only during MoveNext, never
			// here. getCount is re-read on every step, so a shrinking collection ends the loop
			// early.
			IEnumerator<TIn> Enumerator()
			{
				// Positions run from 1 to the count inclusive, matching 1-based COM collections. A
				// count of zero or less yields nothing.
				for (int x = 1; x <= getCount(); x++) yield return indexer(x);
			}
			this.converter = converter;
			this.iEnum = Enumerator();
		}

		/// <summary>
		/// Initializes an instance of a collection that is a wrapped a COM object collection of type object.
		/// </summary>
		/// <param name="getCount">Function to return the count of items in the collection.</param>
		/// <param name="indexer">Function to return an item at a specific position (1-indexed).</param>
		/// <param name="converter">Method to convert an input object type to the output type.</param>
		public ComEnumerator(Func<int> getCount, Func<object, TIn> indexer, Func<TIn, T> converter)
        {
            // Same as the other constructor, except the 1-based position is boxed to object before
            // it reaches the indexer.
            IEnumerator<TIn> Enumerator()
            {
                for (int x = 1; x <= getCount(); x++) yield return indexer(x);
            }
            this.converter = converter;
            this.iEnum = Enumerator();
        }

        /// <summary>
        /// The non-generic Current also goes through the converter, so both views return the same
        /// converted item.
        /// </summary>
        object IEnumerator.Current => Current;

		/// <summary>
		/// Gets the current enumerated value.
		/// </summary>
		public virtual T Current => converter(iEnum?.Current);

		/// <summary>
		/// Disposes of the underlying enumerator.
		/// </summary>
		public virtual void Dispose()
		{
			// After disposal iEnum is null: MoveNext then returns false, and Current passes null
			// to the converter.
			iEnum?.Dispose();
			iEnum = null;
		}

		/// <summary>
		/// Gets a value indicating whether there are more items in an enumerator.
		/// </summary>
		/// <returns><see langword="true"/> if the enumerator was successfully advanced to the next element; <see langword="false"/> if the enumerator has passed the end of the collection.</returns>
		public virtual bool MoveNext() => iEnum?.MoveNext() ?? false;

		/// <summary>
		/// Resets the enumeration sequence of an enumerator.
		/// </summary>
		public virtual void Reset() => iEnum?.Reset();
	}
}
