/*
 * Tests ModalService by registering the test class itself as the container, so Modals records the
 * stack and _updates counts Update calls. QuestionModal stores its context text as its answer and
 * returns that answer as its result. A single test makes the calls in order, because each
 * assertion depends on the state the earlier steps leave behind.
 */
using Solrotix.Modals.Abstractions.Interfaces;
using Solrotix.Modals.Base;

namespace Solrotix.Modals.Tests;

public record Question(string Text) : IModalContext;

public class QuestionModal : IResultModal<string, Question>
{
    public bool IsShown { get; set; }

    public string? Answer;

    /// <summary>
    /// Assigning ctx.Text to Answer means a modal registered with "Save?" answers "Save?".
    /// </summary>
    public Task RegisterContext(Question ctx) => Task.FromResult(Answer = ctx.Text);

    public Task<string> AwaitResult(CancellationToken? cancellationToken) => Task.FromResult(Answer!);
}

[TestClass]
public class ModalServiceTests : IModalContainer
{
    private readonly IModalService _service = new ModalService();
    private int _updates;

    public IList<IModal> Modals { get; } = [];

    public Task Update() => Task.FromResult(++_updates);

    /// <summary>
    /// Always builds a QuestionModal, and the pattern match returns it only when TModal fits; for
    /// IResultModal&lt;int, Question&gt; it returns default (null).
    /// </summary>
    public Task<TModal?> Instantiate<TModal>() where TModal : IModal =>
        Task.FromResult(new QuestionModal() is TModal modal ? modal : default);

    [TestMethod]
    public async Task KeepsTheStackOfModals()
    {
        var first = new QuestionModal { IsShown = true };
        var second = new QuestionModal { Answer = "No" };
        // Before any container is registered, the test expects ShowModal to throw
        // ArgumentNullException.
        await Assert.ThrowsExactlyAsync<ArgumentNullException>(() => _service.ShowModal(first));
        await _service.RegisterContainer(this);
        await _service.ShowModal(first);
        await _service.BringTop(second);
        await _service.BringTop(first);
        Assert.IsTrue(Modals.SequenceEqual([second, first]));
        await _service.HideModal(second);
        Assert.AreSame(first, Modals.Single());
        await _service.Clear();
        // The test expects six Update calls, counted from RegisterContainer through Clear.
        Assert.AreEqual(6, _updates);
        Assert.AreEqual("Save?", await _service.ShowModalAndAwaitResult<QuestionModal, string, Question>(new("Save?")));
        Assert.AreEqual("No", await _service.ShowModalAndAwaitResult(second));
        // The second modal is expected at index 1, behind the modal that was instantiated for
        // "Save?".
        Assert.AreSame(second, Modals[1]);
        // Instantiate returns null for this type, and the test expects KeyNotFoundException rather
        // than a null modal.
        await Assert.ThrowsExactlyAsync<KeyNotFoundException>(() => _service.ShowModal<IResultModal<int, Question>, Question>(new("Quit?")));
    }
}
