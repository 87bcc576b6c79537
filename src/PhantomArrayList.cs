/*
 * A List that also answers Size with its element count.
 */
using System.Collections.Generic;

public class PhantomArrayList<T> : List<T>
{
    public int Size()
    {
        return Count;
    }
}
