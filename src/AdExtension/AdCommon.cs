/*
 * Defines a family of ad exceptions, with init, show and hide subclasses all deriving from
 * AdException so callers can catch the base type, plus a generic MonoBehaviour singleton base. The
 * singleton finds its object lazily in the loaded scene, and subclasses call CheckInstance to
 * claim the shared static slot or remove a duplicate.
 */
using UnityEngine;
using System;

namespace AdExtension
{
    [System.Serializable]
    public class AdException:Exception
    {
        public AdException() { }

        public AdException(string message) : base(message)
        {
        }

        public  AdException(string message,Exception inner): base(message, inner)
        {
        }

        protected AdException(
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }

    [System.Serializable]
    public class AdInitException : AdException
    {
        public AdInitException(string message):base(message)
        { }

        public AdInitException(string message, Exception inner):base(message, inner)
        { }
    }

    [System.Serializable]
    public class AdShowException : AdException
    {
        public AdShowException(string message) : base(message)
        { }

        public AdShowException(string message, Exception inner) : base(message, inner)
        { }
    }

    [System.Serializable]
    public class AdHideException : AdException
    {
        public AdHideException(string message) : base(message)
        { }

        public AdHideException(string message, Exception inner) : base(message, inner)
        { }
    }

    /// <summary>
    /// T must be the deriving class itself, so each subclass gets its own static instance field,
    /// shared by every copy of that type.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        protected static T instance;

        public static T Instance
        {
            get
            {
                // Searches the scene only when the field is empty; a found object is cached, so
                // later reads skip the search.
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));

                    if (instance == null)
                    {
                        Debug.LogWarning(typeof(T) + " is nothing");
                        return null;
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The first caller claims the slot and gets true, and the holder gets true again on repeat
        /// calls; any other copy destroys its whole GameObject and gets false.
        /// </summary>
        protected bool CheckInstance()
        {
            if (instance == null)
            {
                instance = (T)this;
                return true;
            }
            else if (Instance == this)
            {
                return true;
            }
            Destroy(this.gameObject);
            return false;
        }
    }
}
