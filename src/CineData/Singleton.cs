/*
 * Gives one lazily created T per type, built with its parameterless constructor on first Instance
 * access.
 */
using System;

namespace Common.CineData
{
    public class Singleton<T> where T :class,new()
    {
        private Singleton() { }

        public static T Instance
        {
            get
            {
                return instance.Value;
            }
        }
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());
    }
}
