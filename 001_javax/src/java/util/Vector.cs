/*
 * A growable array of objects: elementCount counts the used prefix of elementData, the slots past
 * it are kept null, and every insertion calls ensureCapacity first. VectorEnumeration reads the
 * same fields live, so changes made while enumerating show up in it.
 */
using java.lang;
using Math = System.Math;

namespace java.util
{

	public class Vector : Object
	{
		protected  int       elementCount;
		protected  object[]  elementData;
		/// <summary>
		/// Starts at 4, which is also the default constructor's initial capacity; Vector(int) keeps
		/// this value.
		/// </summary>
		protected  int       capacityIncrement = 4;

		
		public Vector() {
			elementData = new object[capacityIncrement];
		}
		
		public Vector(int initialCapacity) {
			elementData = new object[initialCapacity];
		}
		
		public Vector(int initialCapacity, int capacityIncrement) {
			this.capacityIncrement = capacityIncrement;
			elementData = new object[initialCapacity];
		}
		
		public void addElement(object obj)  {
			ensureCapacity(elementCount + 1);
			elementData[elementCount++] = obj;
		}
		
		public int capacity()  {
			return elementData.Length;
		}
		
		/// <summary>
		/// Compares with Equals, as indexOf does, so a distinct but equal object is found; a null
		/// finds a null element.
		/// </summary>
		public bool contains(object elem) {
			for (int i = 0 ; i < elementCount ; i++)
				if (object.Equals(elementData[i], elem))
					return true;
			return false;
		}
		
		public void copyInto(object[] anArray)  {
			for (int i = 0 ; i < elementCount ; i++)
				anArray[i] = elementData[i];
		}
		
		/// <summary>
		/// The index is checked only against the array length, so callers must keep it below
		/// size().
		/// </summary>
		public object elementAt(int index)  {
			return elementData[index];
		}
		
		public Enumeration elements()  {
			return new VectorEnumeration(this);
		}
		
		/// <summary>
		/// Grows in steps of capacityIncrement, or of the current length (at least 1) when the
		/// increment is not positive. For example, length 4, increment 4 and minCapacity
		/// 9 gives 8, then 12.
		/// </summary>
		public void ensureCapacity(int minCapacity)  {
			if (elementData.Length < minCapacity) {
				int increment = capacityIncrement > 0 ? capacityIncrement : Math.Max(elementData.Length, 1);
				int newCapacity = elementData.Length + increment;
				while (newCapacity < minCapacity)
					newCapacity += increment;
				
				object[] newArray = new object[newCapacity];
				// Slots past elementCount are set to null, which keeps the rule that unused slots
				// hold nothing.
				for (int i = 0 ; i < newCapacity; i++)
					if (i < elementCount)
						newArray[i] = elementData[i];
					else
						newArray[i] = null;
					
				elementData = newArray;
			}
		}
		
		public object firstElement()  {
			return elementData[0];
		}
		
		public int indexOf(object elem)  {
			return indexOf(elem,0);
		}
		
		public int indexOf(object elem, int index)  {
			// A negative start index is raised to 0, and null elements are skipped, so a null elem
			// is never found here.
			for (int i = Math.Max(index, 0) ; i < elementCount ; i++)
				if (elementData[i] != null && elementData[i].Equals(elem))
					return i;
			return -1;
		}
		
		public void insertElementAt(object obj, int index)
		{
			ensureCapacity(elementCount+1);
			// Shifts from the end downward so no element is overwritten before it moves; inserting
			// x at 1 in [a, b, c] gives [a, x, b, c].
			for (int i = elementCount-1 ; i >= index ; i--)
				elementData[i+1] = elementData[i];
			elementData[index] = obj;
			elementCount++;
		}
		
		public bool isEmpty()  {
			return elementCount == 0;
		}
		
		public object lastElement()  {
			return elementData[elementCount-1];
		}
		
		public int lastIndexOf(object elem)  {
			// On an empty vector this starts at -1, so the loop never runs and -1 is returned.
			return lastIndexOf(elem, elementCount-1);
		}
		
		public int lastIndexOf(object elem, int index)  {
			for (int i = index ; i >= 0 ; i--)
				if (elementData[i] != null && elementData[i].Equals(elem))
					return i;
			return -1;
		}
		
		public void removeAllElements()  {
			setSize(0);
		}
		
		public bool removeElement(object obj)  {
			int i = indexOf(obj);
			if (i > -1) {
				removeElementAt(i);
				return true;
			}
			return false;
		}
		
		public void removeElementAt(int index)
		{
			for (int i = index ; i < elementCount-1 ; i++)
				elementData[i] = elementData[i+1];
			// Clears the vacated last slot so the array no longer refers to the moved element.
			elementData[elementCount-1] = null;
			elementCount--;
		}
		
		public void setElementAt(object obj, int index)
		{
			elementData[index] = obj;
		}
		
		public void setSize(int newSize)  {
			ensureCapacity(newSize);
			// Nulls every slot from the smaller of the old and new size onward; with 5 elements,
			// setSize(2) clears slot 2 up to the end of the array.
			for (int i = Math.Min(elementCount, newSize) ; i < elementData.Length ; i++)
				elementData[i] = null;
			elementCount = newSize;
		}
		
		public int size()  {
			return elementCount;
		}

		public override String toString() {
			return (String)elementData.ToString();
		}
		
		public void trimToSize()  {
			// Capacity becomes exactly elementCount; the next add grows it again through
			// ensureCapacity.
			object[] tempElementData = new object[elementCount];
			for (int i = 0 ; i < elementCount ; i++)
				tempElementData[i] = elementData[i];
			elementData = tempElementData;
		}

		private class VectorEnumeration : Enumeration
		{
			private Vector m_vector;
			private int m_index;

			public VectorEnumeration(Vector vector)
			{
				m_vector = vector;
				m_index = 0;
			}

			public bool hasMoreElements()
			{
				// Compared against the live count, so removals during enumeration make it end
				// sooner.
				return m_index < m_vector.elementCount;
			}

			public object nextElement()
			{
				object obj = m_vector.elementData[m_index];
				++m_index;
				return obj;
			}
		}
	}
}
