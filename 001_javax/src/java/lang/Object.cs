/*
 * Gives the ported classes the Java object methods. equals and hashCode default to .NET identity
 * behavior, and the .NET Equals and GetHashCode overrides call them. Overriding the Java methods
 * therefore also changes hashing and equality in .NET collections. wait and notify do nothing.
 */
using System;

namespace java.lang
{

public class Object 
{
	public Object() {}
	public virtual bool equals(object obj) { return base.Equals(obj);}
	public virtual java.lang.Class getClass() 
	{
		return java.lang.Class.forName(GetType().FullName);
	}
	public virtual int hashCode() { return base.GetHashCode();}
	public virtual void notify() {}
	public virtual void notifyAll() {}
	public virtual java.lang.String toString() { return new java.lang.String(ToString());}
	public virtual void wait() {}
	public virtual void wait(long timeout) {}
	public virtual void wait(long timeout, int nanos) {}

	public override bool Equals(object obj)
	{
		return equals(obj); 
	}

	public override int GetHashCode()
	{
		return hashCode();
	}

}
}
