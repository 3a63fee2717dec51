using System.Collections.Generic;

namespace Controllers.MainManagers.ModelViewEvent {
    /// <summary>
    /// Keeps subscribers in order and ignores duplicate subscriptions.
    /// </summary>
    public class ModelViewEventLink {
        private readonly List<IModelViewSubscriber> _subscribers = new List<IModelViewSubscriber>();

        public void Subscribe(IModelViewSubscriber subscriber) {
            if (!_subscribers.Contains(subscriber)) {
                _subscribers.Add(subscriber);
            }
        }

        public void Unsubscribe(IModelViewSubscriber subscriber) {
            if (_subscribers.Contains(subscriber)) {
                _subscribers.Remove(subscriber);
            }
        }
        
        //message - msgType for subscribers with type for identifying message target
        public void Publish(string type, object body = null) {
            // Iterating backwards lets RemoveAt prune null entries without skipping any. It also
            // tolerates a subscriber removing itself during OnNewMessage.
            for (int i = _subscribers.Count - 1; i >= 0; i--) {
                if (_subscribers[i] == null) {
                    _subscribers.RemoveAt(i);
                } else {
                    _subscribers[i].OnNewMessage(type, body);   
                }
            }
        }
    }
}
