// Plain stand-in for the framework (see README): written from the library's calls.
namespace DevExpress { }
