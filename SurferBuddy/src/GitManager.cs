using LibGit2Sharp;
using System;

namespace SurferBuddy
{
    public class GitManager
    {
        public string repoPath { get; set; }
        public string userName { get; set; }
        public string userPassword { get; set; }
        public string userEmail { get; set; }
        public GitManager(string repositoryPath="")
        {
            repoPath = repositoryPath;
        }

        // Clone a repository from a remote URL
        public bool Clone(string repositoryUrl, string branch = null)
        {
            try
            {
                var cloneOptions = new CloneOptions
                {
                    BranchName = branch
                };

                // The target path must not exist or must be an empty directory. A null branch
                // checks out the remote's default branch.
                Repository.Clone(repositoryUrl, repoPath, cloneOptions);
                Console.WriteLine($"Successfully cloned repository to {repoPath}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to clone repository: {ex.Message}");
                return false;
            }
            return true;
        }

        // Commit changes to the local repository
        public bool Commit(string message, string authorName, string authorEmail, string userPass)
        {
            try
            {
                // These are kept so that Pull can sign its merge commit. Before any Commit they
                // are null, and Pull then fails.
                userName = authorName;
                userEmail = authorEmail;
                userPassword = userPass;

                using (var repo = new Repository(repoPath))
                {
                    // Stage all changes
                    Commands.Stage(repo, "*");

                    // Commit the changes
                    var author = new Signature(authorName, authorEmail, DateTime.Now);
                    var committer = author;

                    // With nothing staged this throws, so the method returns false.
                    repo.Commit(message, author, committer);
                    Console.WriteLine($"Successfully committed: {message}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to commit: {ex.Message}");
                return false;
            }
            return true;
        }

        // Push local commits to a remote repository
        public bool Push(string remoteName = "origin", string branch = "main")
        {
            try
            {
                using (var repo = new Repository(repoPath))
                {
                    // Push the branch
                    var pushOptions = new PushOptions
                    {
                        CredentialsProvider = (_url, _user, _cred) =>
                        new UsernamePasswordCredentials
                        {
                            Username = userName,
                            Password = userPassword,
                        }
                    };
                    // The branch goes to the branch of the same name on the given remote. A null
                    // or unknown name matches no branch or remote, so the push fails and returns false.
                    using (var remote = repo.Network.Remotes[remoteName])
                    {
                        repo.Network.Push(remote, repo.Branches[branch ?? ""].CanonicalName, pushOptions);
                    }

                    Console.WriteLine($"Successfully pushed to {remoteName}/{branch}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to push: {ex.Message}");
                return false;
            }
            return true;
        }

        // Pull changes from the remote repository
        public bool Pull(string remoteName = "origin", string branch = "main")
        {
            try
            {
                using (var repo = new Repository(repoPath))
                {
                    // Pull the latest changes
                    var pullOptions = new PullOptions
                    {
                        FetchOptions = new FetchOptions()
                    };

                    var author = new Signature(
                        new Identity(userName, userEmail), DateTimeOffset.Now);

                    // Merges the current branch's upstream. A merge that stops on conflicts throws
                    // nothing: it leaves them in the working folder and is a failed pull.
                    if (Commands.Pull(repo, author, pullOptions).Status == MergeStatus.Conflicts)
                    {
                        Console.WriteLine($"Failed to pull: merge conflicts in {repoPath}");
                        return false;
                    }
                    Console.WriteLine($"Successfully pulled changes from {remoteName}/{branch}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to pull: {ex.Message}");
                return false;
            }
            return true;
        }

    }
}
