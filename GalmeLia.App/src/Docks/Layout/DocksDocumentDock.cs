/*
 * Sealed document dock type that CreateLayout casts CreateDocumentDock results to.
 */
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Docks.Layout;

public sealed class DocksDocumentDock : DocumentDock
{
}
