/*
 * Gives each class T deriving from Singleton<T> one lazily made instance. The first read of inst
 * constructs it with the parameterless constructor and calls OnInit.
 */
namespace PririTo
{
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static object m_lock = new object();
        private static T m_inst;

        public static T inst
        {
            get
            {
                if (m_inst == null)
                {
                    lock (m_lock)
                    {
                        // Checked again inside the lock so that two threads racing on the first
                        // access create only one instance.
                        if (m_inst == null)
                        {
                            m_inst = new T();
                            m_inst.OnInit();
                        }
                    }
                }
                return m_inst;
            }
        }

        public virtual void OnInit()
        {

        }
    }
}
