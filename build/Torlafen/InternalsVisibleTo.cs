// 014's e-toll balance panel builds apart (build/ETollBalance: WPF) but is 014's own code: it sees
// 014's internal classes as it did inside its part.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TorlafenETollBalance")]
