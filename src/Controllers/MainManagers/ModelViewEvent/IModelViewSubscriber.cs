namespace Controllers.MainManagers.ModelViewEvent {
    /// <summary>
    /// A view that a model's ModelViewEventLink tells of its changes.
    /// </summary>
    public interface IModelViewSubscriber {
        void OnNewMessage(string type, object body);
    }
}
