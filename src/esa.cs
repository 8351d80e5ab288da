// The esa namespace that WorldManager uses; nothing of it is called, so it stands empty.
namespace esa
{
}
