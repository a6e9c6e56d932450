// the maker's own namespaces that some files import; nothing in them is used
namespace com.dg.pvz
{
}

namespace Utility
{
}
