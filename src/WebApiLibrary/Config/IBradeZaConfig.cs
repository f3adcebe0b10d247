/*
 * Contract exposing the library's Config object, which can be read or replaced.
 */
namespace WebApiLibrary.Config {
    public interface IBradeZaConfig {

        Config Config { get; set; }

    }
}
