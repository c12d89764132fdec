/*
 * A small publish-subscribe gate. Views register a mediator under its id, and sendNotification
 * wraps an id and an optional body in a Notification. Gate hands it to each registered mediator
 * whose listReferNotification contains that id.
 */
using System.Collections.Generic;
using System.Linq;

namespace MVC.interfaces
{
    /// <summary>
    /// Thông báo gửi qua cổng
    /// </summary>
    public interface INotification
    {
        uint notifyId { get; }
        object body { get; }
    }
}

namespace MVC.entrance.gate
{
    using MVC.interfaces;

    public class Notification : INotification
    {
        public uint notifyId { get; set; }
        public object body { get; set; }
    }

    /// <summary>
    /// Mediator của một view: nhận các thông báo đã đăng ký
    /// </summary>
    public abstract class ViewMediator
    {
        public uint id;
        protected object _viewComponent;

        public ViewMediator(uint id, object view)
        {
            this.id = id;
            _viewComponent = view;
        }

        public abstract IList<uint> listReferNotification();
        public abstract void handleNotification(INotification notification);
    }

    /// <summary>
    /// Cổng chuyển thông báo đến các mediator
    /// </summary>
    public class Gate
    {
        public static readonly Gate instance = new Gate();
        private Dictionary<uint, ViewMediator> mediators = new Dictionary<uint, ViewMediator>();

        public void registerMediator(ViewMediator mediator)
        {
            // The indexer is used rather than Add, so a second mediator with the same id replaces
            // the first instead of throwing.
            mediators[mediator.id] = mediator;
        }

        public void removeMediator(uint id)
        {
            mediators.Remove(id);
        }

        public void sendNotification(uint id, object body = null)
        {
            Notification notification = new Notification { notifyId = id, body = body };
            // ToList copies the mediators first, so a handler may register or remove mediators
            // during the loop. Mediators added during a send miss that notification.
            foreach (ViewMediator mediator in mediators.Values.ToList())
            {
                if (mediator.listReferNotification().Contains(id))
                {
                    mediator.handleNotification(notification);
                }
            }
        }
    }
}
