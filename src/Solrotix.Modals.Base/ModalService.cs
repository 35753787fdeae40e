/*
 * Keeps one registered modal container and drives it: each show, hide, bring-to-top and clear
 * edits the container's Modals collection, then awaits its Update. RegisterContainer must run
 * first, because members reach the container through Container, which throws until one is set. The
 * generic overloads build a modal through the container, give it a context, show it, and can then
 * await its result.
 */
using Solrotix.Modals.Abstractions.Interfaces;

namespace Solrotix.Modals.Base;

public class ModalService : IModalService
{
    private IModalContainer? _container;

    public IModalContainer Container => _container ?? throw new ArgumentNullException("Container", "Container not yet registered");

    public async Task BringTop(IModal modal)
    {
        // A shown modal is removed first, so the add in ShowModal puts it back rather than adding
        // it a second time.
        if (modal.IsShown)
        {
            Container.Modals.Remove(modal);
        }
        await ShowModal(modal);
    }

    public async Task HideModal(IModal modal)
    {
        Container.Modals.Remove(modal);
        await Container.Update();
    }

    public async Task ShowModal(IModal modal)
    {
        Container.Modals.Add(modal);
        await Container.Update();
    }

    public async Task<TModal> ShowModal<TModal, TCtx>(TCtx ctx) where TModal : IModal<TCtx> where TCtx : IModalContext
    {
        // nameof on a type parameter gives the text "TModal", not the concrete type's name, so the
        // exception message carries that literal.
        var modal = await Container.Instantiate<TModal>() ?? throw new KeyNotFoundException(nameof(TModal));
        await modal.RegisterContext(ctx);
        await ShowModal(modal);
        return modal;
    }

    public async Task<TResult> ShowModalAndAwaitResult<TResult, TCtx>(IResultModal<TResult, TCtx> resultModal, CancellationToken? cancellationToken = null) where TCtx : IModalContext
    {
        await ShowModal(resultModal);
        return await resultModal.AwaitResult(cancellationToken);
    }

    public async Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TCtx>(TCtx ctx, CancellationToken? cancellationToken = null)
        where TModal : IResultModal<TResult, TCtx> where TCtx : IModalContext
    {
        var modal = await ShowModal<TModal, TCtx>(ctx);
        return await modal.AwaitResult(cancellationToken);
    }

    public async Task Clear()
    {
        Container.Modals.Clear();
        await Container.Update();
    }

    public async Task RegisterContainer(IModalContainer container)
    {
        _container = container;
        await Container.Update();
    }
}
