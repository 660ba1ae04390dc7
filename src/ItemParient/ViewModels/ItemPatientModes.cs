/*
 * Declares the ContextMode and SourceInduction enumerations; they carry no behaviour.
 */
namespace ItemParient.ViewModels
{
    enum ContextMode { New,Edit,EditList}
    enum SourceInduction { List,NewButton,EditButton,Summary}
}
