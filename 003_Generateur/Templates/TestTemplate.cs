/*
 * Template for an xUnit test that saves a dto with the default id and checks that Get with the
 * returned key gives back that very object.
 */
using System;
using Xunit;
using {{projectName}}.Dto.{{routeName}};
using {{projectName}}.Service.{{routeName}};

namespace {{projectName}}.Test.{{routeName}}
{
    public class {{ClassName}}Test
    {
        [Fact]
        public void Save_puis_Get_rend_le_meme_{{ClassName}}()
        {
            var service = new {{ClassName}}Service();
            var dto = new {{ClassName}}Dto { Id = default({{TKey}}) };

            var id = service.Save(dto);

            Assert.Same(dto, service.Get(id));
        }
    }
}
