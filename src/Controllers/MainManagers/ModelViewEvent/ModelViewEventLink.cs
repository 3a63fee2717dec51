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
            // Walking a copy in order lets null entries be pruned and a subscriber remove itself
            // during OnNewMessage without skipping any.
            foreach (IModelViewSubscriber subscriber in _subscribers.ToArray()) {
                if (subscriber == null) {
                    _subscribers.Remove(subscriber);
                } else {
                    subscriber.OnNewMessage(type, body);   
                }
            }
        }
    }
}
