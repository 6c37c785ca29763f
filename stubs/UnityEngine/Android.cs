// Stands in for the engine's Android bridges (AndroidJavaClass, AndroidJavaObject, AndroidJNI)
// on a device with no vendor SDK: every call does nothing and gives its type's default, except
// that the player's current activity answers a billing order at once, unpaid, a share as done,
// and the query of the SIM card's subscriber id with the card's id, and that the device's system
// keys (BACK) are told, as the device answers and tells: a message to the object that takes the
// device's callbacks.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private const string PLAYER_CLASS = "com.unity3d.player.UnityPlayer";
        private const string ACTIVITY_FIELD = "currentActivity";
        private const string ORDER_METHOD = "Order";
        // The device's answers go to this scene object, by UnitySendMessage.
        private const string CALLBACK_OBJECT = "UiCommunicator";
        private const string BILLING_CALLBACK = "OnBillingFinish";
        // The trade id of an order that was not paid.
        private const string UNPAID_TRADE = "00000000000000000000";
        private const string SHARE_METHOD = "ShareToWX";
        private const string SHARE_CALLBACK = "ShareBack";
        private const string SHARE_DONE = "1";
        private const string SYSTEM_KEY_CALLBACK = "OnSystemKeyPress";
        private const string SUBSCRIBER_ID_METHOD = "GetSimCardSubscriberId";
        private const string SUBSCRIBER_ID_CALLBACK = "SetIMSICode";
        // The SIM card's subscriber id: a card of the test network.
        private const string SUBSCRIBER_ID = "001010000000001";

        private readonly string mClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            mClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (mClassName == ACTIVITY_FIELD && methodName == ORDER_METHOD)
                UnitySendMessage(CALLBACK_OBJECT, BILLING_CALLBACK, args[0] + "@" + UNPAID_TRADE);
            if (mClassName == ACTIVITY_FIELD && methodName == SHARE_METHOD)
                UnitySendMessage(CALLBACK_OBJECT, SHARE_CALLBACK, SHARE_DONE);
            if (mClassName == ACTIVITY_FIELD && methodName == SUBSCRIBER_ID_METHOD)
                UnitySendMessage(CALLBACK_OBJECT, SUBSCRIBER_ID_CALLBACK, SUBSCRIBER_ID);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (mClassName == PLAYER_CLASS && fieldName == ACTIVITY_FIELD && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(ACTIVITY_FIELD);
            return default(T);
        }

        // The device's system key (such as "BACK") pressed: told to the game as the device tells it.
        internal static void PressSystemKey(string key)
        {
            UnitySendMessage(CALLBACK_OBJECT, SYSTEM_KEY_CALLBACK, key);
        }

        // UnityPlayer.UnitySendMessage: the method with one string argument, on each script of the
        // root object of that name; nothing when there is no such object.
        private static void UnitySendMessage(string objectName, string methodName, string arg)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
                return;
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
                Messages.Send(script, methodName, typeof(string), arg);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class AndroidJNI
    {
        public static int PushLocalFrame(int capacity)
        {
            return 0;
        }

        public static IntPtr PopLocalFrame(IntPtr ptr)
        {
            return IntPtr.Zero;
        }
    }
}
