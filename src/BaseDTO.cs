using System;
using UnityEngine;

[Serializable]
public abstract class BaseDTO : IEquatable<BaseDTO>
{
    public int id;
    public string title;

    public BaseDTO()
    {
        id = -1;
        title = string.Empty;
    }
    public BaseDTO(int argId, string argTitle)
    {
        this.id = argId;
        this.title = argTitle;
    }
    public BaseDTO(BaseDTO other)
    {
        this.id = other.id;
        this.title = other.title;
    }

    /// <summary>
    /// Two DTOs count as equal when their id matches, whatever their title or runtime type.
    /// </summary>
    public bool Equals(BaseDTO other)
    {
        // If other is a null reference, the values are not equal
        if (ReferenceEquals(other, null))
            return false;

        // If other is the same reference, the values are equal
        if (ReferenceEquals(other, this))
            return true;

        return this.id == other.id;
    }

    public override bool Equals(object obj)
    {
        BaseDTO other = obj as BaseDTO;
        return Equals(other);
    }

    /// <summary>
    /// This hash is based on the id, as Equals is, so equal objects hash alike in dictionaries and
    /// sets.
    /// </summary>
    public override int GetHashCode()
    {
        return id.GetHashCode();
    }

    public override string ToString()
    {
        return "ID: " + id + ", Title: " + title;
    }

    /// <summary>
    /// Two null references compare equal, and a null compared with an object is not equal.
    /// </summary>
    public static bool operator ==(BaseDTO obj1, BaseDTO obj2)
    {
        if (ReferenceEquals(obj1, obj2))
        {
            return true;
        }

        if (ReferenceEquals(obj1, null))
        {
            return false;
        }

        return obj1.Equals(obj2);
    }

    public static bool operator !=(BaseDTO obj1, BaseDTO obj2)
    {
        return !(obj1 == obj2);
    }
}
