/*
 * Declares an item whose properties are read and written by name and which may have a parent.
 */
using System;

namespace MIRAFEN.Interfaces
{
    public interface IIDEAMItem
    {
        void SetProperty(String propertyName, Object propertyValue);
        object GetProperty(String propertyName);
        Object this[String propertyName] { get; set; }
        IIDEAMItem Parent { get; }
    }
}
