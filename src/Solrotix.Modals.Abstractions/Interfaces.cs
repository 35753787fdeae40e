/*
 * Defines the contracts for a modal system. A modal reports whether it is shown and takes a typed
 * context, and a result modal also returns an awaited value. A container holds the ordered modal
 * list, refreshes itself and creates modal instances. A service works on a registered container to
 * show, hide, reorder and clear modals.
 */
namespace Solrotix.Modals.Abstractions.Interfaces;

public interface IModalContext
{
}

public interface IModal
{
    bool IsShown { get; }
}

public interface IModal<TCtx> : IModal
{
    Task RegisterContext(TCtx ctx);
}

public interface IResultModal<TResult, TCtx> : IModal<TCtx>
{
    Task<TResult> AwaitResult(CancellationToken? cancellationToken = null);
}

public interface IModalContainer
{
    IList<IModal> Modals { get; }
    Task Update();
    /// <summary>
    /// The nullable result lets an implementation return default when it cannot produce the
    /// requested type, as the test container does.
    /// </summary>
    Task<TModal?> Instantiate<TModal>() where TModal : IModal;
}

public interface IModalService
{
    IModalContainer Container { get; }
    Task BringTop(IModal modal);
    Task HideModal(IModal modal);
    Task ShowModal(IModal modal);
    Task<TModal> ShowModal<TModal, TCtx>(TCtx ctx) where TModal : IModal<TCtx> where TCtx : IModalContext;
    /// <summary>
    /// This overload takes an existing modal instance; the next one takes only a context and gets
    /// the modal from its type arguments.
    /// </summary>
    Task<TResult> ShowModalAndAwaitResult<TResult, TCtx>(IResultModal<TResult, TCtx> resultModal, CancellationToken? cancellationToken = null) where TCtx : IModalContext;
    Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TCtx>(TCtx ctx, CancellationToken? cancellationToken = null)
        where TModal : IResultModal<TResult, TCtx> where TCtx : IModalContext;
    Task Clear();
    Task RegisterContainer(IModalContainer container);
}
