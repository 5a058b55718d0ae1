/*
 * Three implicitly numbered states; NewInCompare is 0 and thus the default.
 */
namespace CalvoNor.Net.TextEditor
{
    enum CompareState { NewInCompare, RemovedInCompare, Changed }
}
