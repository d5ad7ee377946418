/*
 * Contract for any type that can preview the item at a given path.
 */
namespace SurferBuddy.Interfaces
{
    public interface IPreview
    {
        void Preview(string path);
    }
}
