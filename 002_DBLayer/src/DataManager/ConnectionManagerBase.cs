/*
 * Abstract base holding the opened and idle flags that subclasses' open and close update.
 */
namespace DBLayer.DataManager
{
    public abstract class ConnectionManagerBase
    {
        protected bool connectionOpened = false;
        protected bool connectionIdle = false;


        public abstract void open();

        public abstract void close();
    }
}
