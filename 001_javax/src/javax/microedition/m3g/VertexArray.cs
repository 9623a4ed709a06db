/*
 * Declares the vertex array API without storage: the constructor and set calls keep nothing, get
 * leaves the passed arrays unchanged, and the count and type queries return zero.
 */
namespace javax.microedition.m3g
{
	public class VertexArray : Object3D
	{
		public VertexArray(int numVertices,int numComponents,int componentSize)
		{}

		public void get(int firstVertex,int numVertices,byte[] values)
		{}

		public void get(int firstVertex,int numVertices,short[] values)
		{}

		public int getComponentCount()
		{return 0;}

		public int getComponentType()
		{return 0;}

		public int getVertexCount()
		{return 0;}

		public void set(int firstVertex,int numVertices,byte[] values)
		{}

		public void set(int firstVertex,int numVertices,short[] values)
		{}
	}
}
